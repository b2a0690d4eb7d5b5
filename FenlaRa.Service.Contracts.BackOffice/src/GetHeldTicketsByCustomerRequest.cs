/*
 * Requests one page of a customer's tickets in one status at one yard, along with a home menu id,
 * a settings id and a free-text search term. The paging members come from PaginatedRequest.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetHeldTicketsByCustomerRequest : PaginatedRequest
    {
        [DataMember( IsRequired = true )]
        public Guid CustomerId { get; set; }

        [DataMember( IsRequired = true )]
        public Guid HomeMenuId { get; set; }

        [DataMember( IsRequired = true )]
        public Guid SettingsId { get; set; }

        [DataMember( IsRequired = true )]
        public TicketHeaderStatus TicketStatus { get; set; }

        [DataMember( IsRequired = true )]        
        public string SearchTerm { get; set; }

        [DataMember( IsRequired = true )]
        public Guid YardId { get; set; }

        public GetHeldTicketsByCustomerRequest()
        {
            this.CustomerId = Guid.Empty;
            this.SettingsId = Guid.Empty;
            this.HomeMenuId = Guid.Empty;
            // Hold is the default status, as in CheckCustomerHeldTicketsRequest, so both requests
            // target held tickets when the status is left unset.
            this.TicketStatus = TicketHeaderStatus.Hold;
            this.YardId = Guid.Empty;            
            // SearchTerm starts as an empty string rather than null, and every id starts as
            // Guid.Empty.
            this.SearchTerm = string.Empty;
        }
    }
}
