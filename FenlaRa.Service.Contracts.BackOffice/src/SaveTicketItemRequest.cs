/*
 * Save request for one ticket line item under a ticket head, plus a log status, built on
 * SessionUpdateRequest. The constructor sets the head id to Guid.Empty and creates an empty line
 * item, so callers set fields instead of assigning a new item.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTicketItemRequest : SessionUpdateRequest
    {
        public SaveTicketItemRequest()
        {
            TicketHeadId = Guid.Empty;
            TicketItem = new LineItemInformation();
        }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public LineItemInformation TicketItem { get; set; }

        [DataMember(IsRequired = true)]
        public TicketItemLogStatus TicketItemLogStatus { get; set; }
    }
}
