/*
 * Paged response of purchase order list rows, carried entirely by the PaginatedResponse base type.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchPurchaseOrderResponse : RequestAndResponse.Other.PaginatedResponse<PurchaseOrderListInformation>
    {
        public SearchPurchaseOrderResponse()
        {
        }
    }
}
