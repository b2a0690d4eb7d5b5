/*
 * Response carrying the ticket list rows for the approval-user query, in a required list that the
 * constructor creates empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketsByApprovalUserResponse : RequestAndResponse.BaseResponse
    {
        public GetTicketsByApprovalUserResponse()
        {
            this.Tickets = new List<TicketListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<TicketListInformation> Tickets { get; set; }
    }
}
