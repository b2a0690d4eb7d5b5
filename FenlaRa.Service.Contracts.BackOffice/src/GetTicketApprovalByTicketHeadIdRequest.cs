/*
 * Request for the approval lists tied to one ticket head, with IncludeInactive starting false.
 * Neither member is marked required, so either may be absent from the serialized data.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketApprovalByTicketHeadIdRequest : RequestAndResponse.BaseRequest
    {
        public GetTicketApprovalByTicketHeadIdRequest()
        {
            this.TicketHeadId = Guid.Empty;
            this.IncludeInactive = false;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Guid TicketHeadId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeInactive { get; set; }
    }
}
