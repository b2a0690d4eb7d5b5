/*
 * Asks for the tickets related to TicketId, which starts as Guid.Empty until set.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetRelatedTicketsRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid TicketId { get; set; }

        public GetRelatedTicketsRequest()
        {
            this.TicketId = Guid.Empty;
        }
    }
}
