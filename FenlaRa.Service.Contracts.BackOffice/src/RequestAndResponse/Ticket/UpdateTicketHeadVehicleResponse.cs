/*
 * Declares no members beyond those inherited from BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    public class UpdateTicketHeadVehicleResponse : BaseResponse
    {
    }
}
