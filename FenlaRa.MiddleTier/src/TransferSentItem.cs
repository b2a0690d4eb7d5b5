/*
 * Holds one line of an outgoing transfer: its parent head id, inventory id, units, cost and
 * weights, margin settings and expected amounts. It also has references to the inventory, parent
 * and units, and the constructor creates its three collections of follow-on records empty. Values
 * are kept as assigned, with no cross-checks between them.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TransferSentItem
    {
        public TransferSentItem()
        {
            this.InventoryAdjustments = new HashSet<InventoryAdjustment>();
            this.TransferPackListItems = new HashSet<TransferPackListItem>();
            this.TransferReceivedItems = new HashSet<TransferReceivedItem>();
        }
    
        public System.Guid Id { get; set; }
        /// <summary>
        /// TransferSentHeadId and the TransferSentHead reference are separate properties; setting
        /// one does not update the other.
        /// </summary>
        public System.Guid TransferSentHeadId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public System.Guid InventoryId { get; set; }
        public string UnitOfMeasure { get; set; }
        public System.DateTime DateCreated { get; set; }
        public string Description { get; set; }
        public decimal Cost { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal NetWeight { get; set; }
        public int ItemStatus { get; set; }
        /// <summary>
        /// MarginCost is stored beside Cost and UseMarginCost; choosing which cost to apply is left
        /// to calling code.
        /// </summary>
        public decimal MarginCost { get; set; }
        public Nullable<System.Guid> ScaleUnitOfMeasureId { get; set; }
        public string ScaleUnitOfMeasure { get; set; }
        public Nullable<System.Guid> MarginUnitOfMeasureId { get; set; }
        /// <summary>
        /// Expected values are stored apart from the measured NetWeight, so this class does not
        /// detect a difference between them.
        /// </summary>
        public decimal ExpectedNetWeight { get; set; }
        public int ExpectedNumberOfPacks { get; set; }
        public bool UseMarginCost { get; set; }
    
        public virtual Inventory Inventory { get; set; }
        public virtual ICollection<InventoryAdjustment> InventoryAdjustments { get; set; }
        public virtual ICollection<TransferPackListItem> TransferPackListItems { get; set; }
        public virtual ICollection<TransferReceivedItem> TransferReceivedItems { get; set; }
        public virtual TransferSentHead TransferSentHead { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure1 { get; set; }
    }
}
