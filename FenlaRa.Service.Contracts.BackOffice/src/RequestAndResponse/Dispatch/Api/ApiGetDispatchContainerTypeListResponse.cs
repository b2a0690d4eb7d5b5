/*
 * Returns the container types in a list that starts empty, so a response with no entries still has
 * a non-null ContainerTypes to iterate.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchContainerTypeListResponse : BaseResponse
    {
        public ApiGetDispatchContainerTypeListResponse()
            : base()
        {
            this.ContainerTypes = new List<ContainerTypeInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ContainerTypeInformation> ContainerTypes { get; set; }
    }
}
