/*
 * Request for the approval entries of one ticket, identified by TicketHeadId, which starts as
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketApprovalsRequest : RequestAndResponse.BaseRequest
    {
        public GetTicketApprovalsRequest()
        {
            this.TicketHeadId = Guid.Empty;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Guid TicketHeadId { get; set; }
    }
}
