/*
 * Returns the new container's id as a nullable Guid that starts as null, so a missing id stays
 * distinct from Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    [DataContract]
    public class ApiAddDispatchContainerResponse : BaseResponse
    {
        public ApiAddDispatchContainerResponse()
            : base()
        {
            this.ContainerId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid? ContainerId { get; set; }
    }
}
