/*
 * Returns one page of assignments as display rows, using the same element type as
 * GetMessageResponse. The list starts empty, and the paging members come from PaginatedResponse.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageAssignmentsResponse : PaginatedResponse
    {
        [DataMember( IsRequired = true )]
        public List<MessageAssignmentDisplayInformation> MessageAssignments
        {
            get;
            set;
        }

        public GetMessageAssignmentsResponse()
        {
            this.MessageAssignments = new List<MessageAssignmentDisplayInformation>();
        }
    }
}
