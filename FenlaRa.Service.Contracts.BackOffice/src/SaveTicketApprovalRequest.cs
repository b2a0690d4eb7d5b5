/*
 * Request carrying ticket approval entries to save, with a SendEmails flag. The flag starts false,
 * so it is sent as false unless the caller sets it. The entry list starts empty.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTicketApprovalRequest : RequestAndResponse.BaseRequest
    {
        public SaveTicketApprovalRequest()
        {
            this.SendEmails = false;
            this.TicketApprovals = new List<ApprovalListTicketInformation>();
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<ApprovalListTicketInformation> TicketApprovals { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SendEmails { get; set; }
    }
}
