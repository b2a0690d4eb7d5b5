/*
 * Names the location whose dispatch containers are wanted. LocationId starts as Guid.Empty until
 * the caller sets it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchContainersByLocationIdRequest : BaseRequest
    {
        public ApiGetDispatchContainersByLocationIdRequest()
            : base()
        {
            this.LocationId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }
    }
}
