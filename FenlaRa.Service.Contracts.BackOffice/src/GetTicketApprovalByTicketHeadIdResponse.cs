/*
 * Response listing the approval lists for a ticket head. The list starts empty, so callers can
 * iterate a new response without a null check.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketApprovalByTicketHeadIdResponse : RequestAndResponse.BaseResponse
    {
        public GetTicketApprovalByTicketHeadIdResponse()
        {
            this.ApprovalLists = new List<ApprovalListInformation>();
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<ApprovalListInformation> ApprovalLists { get; set; }
    }
}
