/*
 * One received line of a transfer. It links the receipt header, the sent item it answers, the
 * inventory row, a unit of measure and an optional pack. Inventory adjustments start as an empty
 * set.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TransferReceivedItem
    {
        public TransferReceivedItem()
        {
            this.InventoryAdjustments = new HashSet<InventoryAdjustment>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid TransferReceivedHeadId { get; set; }
        public System.Guid TransferSentItemId { get; set; }
        public System.Guid InventoryId { get; set; }
        /// <summary>
        /// A required key that sits beside the UnitOfMeasure text and the UnitsOfMeasure object,
        /// and the three are not kept matched here.
        /// </summary>
        public System.Guid UnitOfMeasureId { get; set; }
        public Nullable<System.Guid> PackId { get; set; }
        public System.DateTime DateCreated { get; set; }
        public decimal Price { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        /// <summary>
        /// Gross, tare and net are stored apart. A gross of 500 with a tare of 50 fits a net of
        /// 450, but nothing here checks it.
        /// </summary>
        public decimal NetWeight { get; set; }
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// Plain int with no set of allowed values enforced.
        /// </summary>
        public int ItemStatus { get; set; }
        public string Description { get; set; }
        public string ScaleUnitOfMeasure { get; set; }
        /// <summary>
        /// Nullable, so a line can have scale unit text with no scale unit key.
        /// </summary>
        public Nullable<System.Guid> ScaleUnitOfMeasureId { get; set; }
    
        public virtual Inventory Inventory { get; set; }
        public virtual ICollection<InventoryAdjustment> InventoryAdjustments { get; set; }
        public virtual Pack Pack { get; set; }
        public virtual TransferReceivedHead TransferReceivedHead { get; set; }
        public virtual TransferSentItem TransferSentItem { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
    }
}
