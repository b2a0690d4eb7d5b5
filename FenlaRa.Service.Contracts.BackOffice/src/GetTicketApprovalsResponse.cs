/*
 * Response carrying the approval entries of one ticket as ApprovalListTicketInformation rows, in a
 * list that the constructor creates empty.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketApprovalsResponse : RequestAndResponse.BaseResponse
    {
        public GetTicketApprovalsResponse()
        {
            this.TicketApprovals = new List<ApprovalListTicketInformation>();
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<ApprovalListTicketInformation> TicketApprovals { get; set; }
    }
}
