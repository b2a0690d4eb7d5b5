/*
 * Response carrying ApprovalListBasicInformation rows in the ApprovalList property. The
 * constructor creates that list empty, and it is not marked required.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketApprovalListsResponse : RequestAndResponse.BaseResponse
    {
        public GetTicketApprovalListsResponse()
        {
            this.ApprovalList = new List<ApprovalListBasicInformation>();
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<ApprovalListBasicInformation> ApprovalList { get; set; }
    }
}
