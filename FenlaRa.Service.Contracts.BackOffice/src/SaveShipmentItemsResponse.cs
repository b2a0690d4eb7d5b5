/*
 * Response contract adding nothing to BaseResponse; its empty constructor sets no fields.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveShipmentItemsResponse : BaseResponse
    {
        public SaveShipmentItemsResponse()
        {
        }
    }
}
