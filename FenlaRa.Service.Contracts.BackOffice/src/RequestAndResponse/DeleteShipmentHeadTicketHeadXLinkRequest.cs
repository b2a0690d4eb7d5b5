/*
 * Names the shipment head and ticket head whose link is deleted. Both ids are flagged IsRequired
 * and start as Guid.Empty, mirroring the add-link request.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class DeleteShipmentHeadTicketHeadXLinkRequest : BaseRequest
    {
        public DeleteShipmentHeadTicketHeadXLinkRequest()
        {
            ShipmentHeadId = Guid.Empty;
            TicketHeadId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ShipmentHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
    }
}
