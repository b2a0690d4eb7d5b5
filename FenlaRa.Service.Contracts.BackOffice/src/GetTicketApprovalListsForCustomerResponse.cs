/*
 * Response listing the approval lists found for a customer, in a list that the constructor creates
 * empty rather than leaving null.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetTicketApprovalListsForCustomerResponse : RequestAndResponse.BaseResponse
	{
        public GetTicketApprovalListsForCustomerResponse()
        {
            this.ApprovalLists = new List<ApprovalListInformation>();
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<ApprovalListInformation> ApprovalLists { get; set; }
    }
}
