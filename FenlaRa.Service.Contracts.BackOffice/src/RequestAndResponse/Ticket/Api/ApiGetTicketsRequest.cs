/*
 * Carries the filters and paging for a ticket search: customer ids, int status codes, a date
 * range, search terms and a yard-scope flag. The dates are strings that start empty, so turning
 * them into dates happens wherever they are read. The three lists start empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.Api
{
    public class ApiGetTicketsRequest
    {
        public ApiGetTicketsRequest()
        {
            CustomerIds = new List<Guid>();
            StartDate = string.Empty;
            EndDate = string.Empty;
            SearchTerms = new List<string>();
            // A new request asks for Page 1 with Take 20 unless the caller changes them.
            Page = 1;
            Take = 20;
            TicketStatuses = new List<int>();
            this.ShowAllYards = false;
        }

        [DataMember(IsRequired = true)]
        public List<Guid> CustomerIds { get; set; }

        [DataMember(IsRequired = true)]
        public List<int> TicketStatuses { get; set; }

        [DataMember(IsRequired = true)]
        public string StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public string EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public List<string> SearchTerms { get; set; }

        [DataMember(IsRequired = true)]
        public int Page { get; set; }

        [DataMember(IsRequired = true)]
        public int Take { get; set; }

        [DataMember(IsRequired = true)]
        public bool ShowAllYards { get; set; }
    }
}
