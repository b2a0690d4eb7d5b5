/*
 * Response carrying one purchase order head, pre-filled with a new record, plus lock details:
 * holder, workstation and an ItemLockEnum state.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPurchaseOrderResponse : RequestAndResponse.BaseResponse
    {
        public GetPurchaseOrderResponse()
        {
            this.PurchaseOrder = new PurchaseOrderHeadInformation();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public PurchaseOrderHeadInformation PurchaseOrder { get; set; }

        /// <summary>
        /// The constructor does not set the two lock strings, so they stay null until filled even
        /// though they are marked required. ItemLockEnum likewise starts at its zero value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ItemLockedBy { get; set; }

        [DataMember(IsRequired = true)]
        public string ItemLockedOnWorkstation { get; set; }

        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }
    }
}
