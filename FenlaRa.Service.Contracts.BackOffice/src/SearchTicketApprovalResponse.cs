/*
 * Response carrying the matching approval lists in basic form, in a required list that the
 * constructor creates empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchTicketApprovalResponse : RequestAndResponse.BaseResponse
    {
        public SearchTicketApprovalResponse()
        {
            this.Approvals = new List<ApprovalListBasicInformation >();
        }

        [DataMember(IsRequired = true)]
        public List<ApprovalListBasicInformation> Approvals { get; set; }
    }
}
