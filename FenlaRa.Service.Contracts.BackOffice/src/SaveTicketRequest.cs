/*
 * Save request for a ticket together with a ticket head id, shipment id, transfer id and a flag,
 * built on SessionUpdateRequest. The constructor creates an empty ticket and sets all three ids to
 * Guid.Empty, so code that builds the request fills only the ids that apply.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTicketRequest : SessionUpdateRequest
    {
        public SaveTicketRequest()
        {
            Ticket = new TicketInformation();
            TicketHeadId = Guid.Empty;
            ShipmentId = Guid.Empty;
            TransferId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public TicketInformation Ticket { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TransferId { get; set; }

        /// <summary>
        /// A plain bool, so a request that never sets it sends false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool VoidCorrespondingPacks { get; set; }
    }
}
