/*
 * Joins one ShipmentHead to one TicketHead, so a shipment can carry several ticket heads besides
 * its single optional TicketHeadId.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class ShipmentHeadTicketHeadXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid ShipmentHeadId { get; set; }
        public System.Guid TicketHeadId { get; set; }
    
        public virtual ShipmentHead ShipmentHead { get; set; }
        public virtual TicketHead TicketHead { get; set; }
    }
}
