/*
 * Request carrying purchase order items to update, in a required list that the constructor creates
 * empty so items can be appended directly.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdatePurchaseItemRequest : RequestAndResponse.BaseRequest
    {
        public UpdatePurchaseItemRequest()
        {
            this.Items = new List<PurchaseOrderItemInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PurchaseOrderItemInformation> Items { get; set; }
    }
}
