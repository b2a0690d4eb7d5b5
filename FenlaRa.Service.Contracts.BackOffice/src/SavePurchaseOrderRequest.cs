/*
 * Request carrying one purchase order head to save. It is marked required, and the constructor
 * pre-fills it with a new empty record.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePurchaseOrderRequest : RequestAndResponse.BaseRequest
    {
        public SavePurchaseOrderRequest()
        {
            this.PurchaseOrder = new PurchaseOrderHeadInformation();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public PurchaseOrderHeadInformation PurchaseOrder { get; set; }
    }
}
