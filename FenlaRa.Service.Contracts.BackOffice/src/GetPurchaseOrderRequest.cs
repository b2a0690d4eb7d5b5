/*
 * Request for one purchase order by Id. Unlike the flags on the other requests here, ForEdit
 * starts true, so it is sent as true unless the caller clears it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPurchaseOrderRequest : RequestAndResponse.BaseRequest
    {
        public GetPurchaseOrderRequest()
        {
            this.Id = System.Guid.Empty;
            this.ForEdit = true;
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public System.Guid Id { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool ForEdit { get; set; }
    }
}
