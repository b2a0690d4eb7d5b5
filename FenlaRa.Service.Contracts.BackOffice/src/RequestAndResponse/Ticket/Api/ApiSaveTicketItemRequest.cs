/*
 * Sends one ticket item to be saved. The constructor creates the item and fills CurrentUserId with
 * a new random Guid rather than Guid.Empty.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.Api;
using System;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.Api
{
    public class ApiSaveTicketItemRequest
    {
        public ApiSaveTicketItemRequest()
        {
            TicketItem = new ApiTicketItem();
            CurrentUserId = Guid.NewGuid();
        }

        public ApiTicketItem TicketItem { get; set; }

        public Guid CurrentUserId { get; set; }
    }
}
