/*
 * Sends one ticket head to be saved. TicketHead is created empty in the constructor, so it is
 * never null on a new request.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.Api;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.Api
{
    public class ApiSaveTicketRequest
    {
        public ApiSaveTicketRequest()
        {
            TicketHead = new ApiTicketHead();
        }

        public ApiTicketHead TicketHead { get; set; }
    }
}
