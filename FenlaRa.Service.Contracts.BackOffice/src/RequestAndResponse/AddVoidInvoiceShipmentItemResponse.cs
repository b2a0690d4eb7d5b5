/*
 * Reply to the void-invoice shipment item call; it adds nothing to BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class AddVoidInvoiceShipmentItemResponse : BaseResponse
    {
        public AddVoidInvoiceShipmentItemResponse()
        {
        }
    }
}
