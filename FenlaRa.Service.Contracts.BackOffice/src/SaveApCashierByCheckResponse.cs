/*
 * Response to the combined cashier and check save that adds nothing to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveApCashierByCheckResponse : BaseResponse
    {
        public SaveApCashierByCheckResponse()
        {

        }
    }
}
