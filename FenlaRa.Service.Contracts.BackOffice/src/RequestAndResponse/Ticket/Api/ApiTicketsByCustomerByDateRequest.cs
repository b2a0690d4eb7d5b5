/*
 * Carries a ticket lookup by customers and date range, with one search-terms string, a payment
 * type code and paging. The dates and SearchTerms are strings that start empty, and CustomerIds
 * starts as an empty list. Page starts at 1 and Take at 20.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.Api
{
    public class ApiTicketsByCustomerByDateRequest
    {
        public ApiTicketsByCustomerByDateRequest()
        {
            CustomerIds = new List<Guid>();
            StartDate = string.Empty;
            EndDate = string.Empty;
            SearchTerms = string.Empty;
            Page = 1;
            Take = 20;
            // PaymentType starts at 3 rather than the int default of 0, so a request that never
            // sets it still sends 3.
            PaymentType = 3;
        }        

        [DataMember(IsRequired = true)]
        public List<Guid> CustomerIds { get; set; }

        [DataMember(IsRequired = true)]
        public int PaymentType { get; set; }

        [DataMember(IsRequired = true)]
        public string StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public string EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public string SearchTerms { get; set; }

        [DataMember(IsRequired = true)]
        public int Page { get; set; }

        [DataMember(IsRequired = true)]
        public int Take { get; set; }
    }
}
