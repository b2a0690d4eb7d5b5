/*
 * Returns one page of tickets in two forms, as extended ticket rows and as custom tile rows, plus
 * the tile field list. The paging members come from PaginatedResponse.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetHeldTicketsByCustomerResponse : PaginatedResponse
    {
        [DataMember( IsRequired = true )]
        public List<TicketListCustomTileInformation> CustomTickets { get; set; }

        [DataMember( IsRequired = true )]
        public List<TicketExtendedListInformation> Tickets { get; set; }

        [DataMember( IsRequired = true )]
        public List<TicketViewListFieldInformation> TileFields { get; set; }

        public GetHeldTicketsByCustomerResponse()
        {
            // Tickets and CustomTickets start empty. TileFields gets no default here, so it is
            // null until assigned.
            this.Tickets = new List<TicketExtendedListInformation>();
            this.CustomTickets = new List<TicketListCustomTileInformation>();
        }

    }
}
