/*
 * Carries the two ids needed to attach an approval list to a ticket head. Both start as
 * Guid.Empty, and neither is marked required.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class AddApprovalToTicketRequest : RequestAndResponse.BaseRequest
    {
        public AddApprovalToTicketRequest()
        {
            this.TicketHeadId = Guid.Empty;
            this.ListId = Guid.Empty;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Guid TicketHeadId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Guid ListId { get; set; }
    }
}
