/*
 * Records one logged action on a pack: who did it, when, against which inventory record, and the
 * weights, unit and quantity at that moment.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class PackLog
    {
        public System.Guid Id { get; set; }
        public System.Guid PackId { get; set; }
        public System.Guid InventoryId { get; set; }
        public System.Guid UserId { get; set; }
        public System.DateTime ActionDateTime { get; set; }
        public int Action { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        /// <summary>
        /// NetWeight is stored as its own value. Nothing in this class computes it from GrossWeight
        /// and TareWeight, so whoever writes a log entry sets all three.
        /// </summary>
        public decimal NetWeight { get; set; }
        public int Status { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal Quantity { get; set; }
    
        public virtual Inventory Inventory { get; set; }
        public virtual Pack Pack { get; set; }
        public virtual User User { get; set; }
    }
}
