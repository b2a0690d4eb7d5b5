/*
 * Records one closing of a ticket: its key, the ticket object and the time it was closed.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class TicketHeadClosedLog
    {
        public System.Guid Id { get; set; }
        public System.Guid TicketHeadId { get; set; }
        public System.DateTime DateClosed { get; set; }
    
        public virtual TicketHead TicketHead { get; set; }
    }
}
