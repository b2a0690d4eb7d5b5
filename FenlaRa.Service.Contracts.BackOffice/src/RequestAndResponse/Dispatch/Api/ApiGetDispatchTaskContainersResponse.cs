/*
 * Has the same shape as the by-location response: a DispatchContainers list created empty in the
 * constructor, here meant for the containers of one task.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchTaskContainersResponse : BaseResponse
    {
        public ApiGetDispatchTaskContainersResponse()
            : base()
        {
            this.DispatchContainers = new List<DispatchContainerInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<DispatchContainerInformation> DispatchContainers { get; set; }
    }
}
