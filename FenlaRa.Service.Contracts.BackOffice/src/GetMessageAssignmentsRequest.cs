/*
 * Requests one page of assignments for the item named by Id, with search text and a show-all flag.
 * SearchText starts empty rather than null, and IsShowAll starts false.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageAssignmentsRequest : PaginatedRequest
    {
        [DataMember( IsRequired = true )]
        public Guid Id { get; set; }

        [DataMember( IsRequired = true )]
        public string SearchText { get; set; }
        
        [DataMember( IsRequired = true )]
        public bool IsShowAll { get; set; }

        public GetMessageAssignmentsRequest()
        {
            this.Id = Guid.Empty;
            this.SearchText = string.Empty;
            this.IsShowAll = false;
        }
    }
}
