/*
 * Names one dispatch container by id. DispatchContainerId starts as Guid.Empty, so an unset
 * request carries no real id.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchContainerRequest : BaseRequest
    {
        public ApiGetDispatchContainerRequest()
            : base()
        {
            this.DispatchContainerId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid DispatchContainerId { get; set; }
    }
}
