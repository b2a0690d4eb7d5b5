/*
 * Returns one page of TicketExtendedListInformation rows and a list of
 * TicketViewListFieldInformation entries, with the paging members coming from PaginatedResponse.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketExtendedListResponse : PaginatedResponse
    {
        public GetTicketExtendedListResponse()
        {
            // Both lists start empty, so a response with no tickets still carries empty lists.
            Tickets = new List<TicketExtendedListInformation>();
            TileFields = new List<Information.TicketViewListFieldInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<TicketExtendedListInformation> Tickets { get; set; }

        [DataMember(IsRequired = true)]
        public List<Information.TicketViewListFieldInformation> TileFields { get; set; }
    }
}
