/*
 * Holds one quoted commodity line: price, unit, quoted weight and weight used. It also exposes the
 * ticket items and ticket item logs that refer to this line.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class QuoteCommodityXLink
    {
        /// <summary>
        /// Both collections start empty, so a new line can take ticket items or log entries without
        /// a null check.
        /// </summary>
        public QuoteCommodityXLink()
        {
            this.TicketItems = new HashSet<TicketItem>();
            this.TicketItemLogs = new HashSet<TicketItemLog>();
        }
        public System.Guid Id { get; set; }
        public System.Guid QuoteId { get; set; }
        public System.Guid CommodityId { get; set; }
        public string Notes { get; set; }
        public decimal Price { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public decimal Weight { get; set; }
        /// <summary>
        /// WeightUsed is a plain stored value. Nothing here limits it to Weight or updates it when
        /// TicketItems changes.
        /// </summary>
        public decimal WeightUsed { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual Quote Quote { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual ICollection<TicketItem> TicketItems { get; set; }
        public virtual ICollection<TicketItemLog> TicketItemLogs { get; set; }
    }
}
