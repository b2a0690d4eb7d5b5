/*
 * Pairs one shipment head id with one ticket head id for the link-adding call. Both ids are
 * flagged IsRequired and start as Guid.Empty until the caller sets them.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class AddShipmentHeadTicketHeadXLinkRequest : BaseRequest
    {
        public AddShipmentHeadTicketHeadXLinkRequest()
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
