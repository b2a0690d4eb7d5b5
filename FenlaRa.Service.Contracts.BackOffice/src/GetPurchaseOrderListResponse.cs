/*
 * Response carrying purchase order list rows. The constructor creates the list empty, so a
 * response with no matches still holds a list rather than null.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPurchaseOrderListResponse : RequestAndResponse.BaseResponse
    {
        public GetPurchaseOrderListResponse()
        {
            this.PurchaseOrders = new List<PurchaseOrderListInformation >();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<PurchaseOrderListInformation> PurchaseOrders { get; set; }
    }
}
