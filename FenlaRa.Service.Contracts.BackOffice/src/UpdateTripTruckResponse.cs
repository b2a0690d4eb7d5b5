/*
 * Response contract with no members of its own beyond BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateTripTruckResponse : BaseResponse
    {
        public UpdateTripTruckResponse()
            : base()
        {
        }
    }
}
