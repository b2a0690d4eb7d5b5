/*
 * Identifies a work order by two ids, DispatchTaskId and DispatchWorkOrderId, and both start as
 * Guid.Empty. Neither is derived from the other, so the caller must set both.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchWorkOrderRequest : BaseRequest
    {
        public ApiGetDispatchWorkOrderRequest() : base()
        {
            this.DispatchTaskId = Guid.Empty;
            this.DispatchWorkOrderId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid DispatchTaskId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DispatchWorkOrderId { get; set; }
    }
}
