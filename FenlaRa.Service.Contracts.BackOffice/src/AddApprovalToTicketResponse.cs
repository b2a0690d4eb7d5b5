/*
 * Response carrying the ticket's approval entries. The constructor creates the list, so a new
 * response holds an empty list rather than null.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class AddApprovalToTicketResponse : RequestAndResponse.BaseResponse
    {
        public AddApprovalToTicketResponse()
        {
            this.TicketApprovals = new List<ApprovalListTicketInformation>();
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<ApprovalListTicketInformation> TicketApprovals { get; set; }
    }
}
