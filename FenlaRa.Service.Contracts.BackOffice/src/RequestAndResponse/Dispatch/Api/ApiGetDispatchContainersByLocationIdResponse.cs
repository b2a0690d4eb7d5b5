/*
 * Returns the containers for one location. DispatchContainers is created empty in the constructor,
 * so a response built with no results holds an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchContainersByLocationIdResponse : BaseResponse
    {
        public ApiGetDispatchContainersByLocationIdResponse()
            : base()
        {
            this.DispatchContainers = new List<DispatchContainerInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<DispatchContainerInformation> DispatchContainers { get; set; }
    }
}
