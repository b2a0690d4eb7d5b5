/*
 * Response to a booking save that adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveBookingResponse : BaseResponse
    {
    }
}
