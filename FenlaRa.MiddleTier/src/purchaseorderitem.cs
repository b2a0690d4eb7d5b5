/*
 * Holds one line of a purchase order: a commodity with its unit, descriptions, price, extended
 * amount, ordered weight and weight used so far, plus the ticket items drawn against it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class PurchaseOrderItem
    {
        public PurchaseOrderItem()
        {
            this.TicketItems = new HashSet<TicketItem>();
        }
        public System.Guid Id { get; set; }
        public System.Guid PurchaseOrderHeadId { get; set; }
        public System.Guid CommodityId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        /// <summary>
        /// The unit is kept twice, as UnitOfMeasureId with its UnitsOfMeasure reference and as a
        /// plain string. This class does not keep the two in step.
        /// </summary>
        public string UnitOfMeasure { get; set; }
        public string PrintDescription { get; set; }
        public string ButtonDescription { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// ExtendedAmount is stored, not computed from Price and a weight here, so it changes only
        /// when a caller sets it.
        /// </summary>
        public decimal ExtendedAmount { get; set; }
        public decimal OrderWeight { get; set; }
        public System.DateTime DateCreated { get; set; }
        public int Sequence { get; set; }
        /// <summary>
        /// WeightUsed sits beside OrderWeight with no check tying them, so nothing here stops it
        /// from exceeding the ordered weight.
        /// </summary>
        public decimal WeightUsed { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual PurchaseOrderHead PurchaseOrderHead { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual ICollection<TicketItem> TicketItems { get; set; }
    }
}
