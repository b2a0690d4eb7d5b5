/*
 * Request carrying the ids of several ticket heads at once for saving their approvals. The list
 * starts empty and is not marked required.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTicketApprovalByTicketHeadIdRequest : RequestAndResponse.BaseRequest
    {
        public SaveTicketApprovalByTicketHeadIdRequest()
        {
            this.TicketHeadIds = new List<Guid>();
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<Guid> TicketHeadIds { get; set; }
    }
}
