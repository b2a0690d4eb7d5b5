/*
 * Pages through an extended ticket list filtered by yard, ticket status, search term and two
 * further ids, with the paging members coming from PaginatedRequest.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketExtendedListRequest : PaginatedRequest
    {
        public GetTicketExtendedListRequest()
        {
            // The Guid filters start as Guid.Empty and SearchTerm starts as an empty string, so
            // none of them is null.
            YardId = Guid.Empty;
            SearchTerm = string.Empty;
            HomeMenuId = Guid.Empty;
            SettingsId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Stays at its enum zero value unless assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public TicketHeaderStatus TicketStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string SearchTerm { get; set; }

        [DataMember(IsRequired = true)]
        public Guid HomeMenuId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
    }
}
