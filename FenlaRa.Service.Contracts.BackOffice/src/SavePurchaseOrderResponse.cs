/*
 * Response for saving a purchase order; it adds nothing to its base.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePurchaseOrderResponse : RequestAndResponse.BaseResponse
    {
		public SavePurchaseOrderResponse()
		{

		}
    }
}
