/*
 * Records one change to an inventory item's stock: the user, the transaction it belongs to,
 * optional links to the ticket item, pack, shipment or transfer item involved, and its loose, pack
 * and net weights with cost and average cost. AdjustmentType and AdjustmentStatus are stored as
 * plain ints. Nullable fields such as VoidDate and AmountShipped stay null until they are set.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class InventoryAdjustment
    {
        public System.Guid Id { get; set; }
        public System.Guid InventoryId { get; set; }
        public System.Guid UserId { get; set; }
        public System.Guid InventoryTransactionId { get; set; }
        /// <summary>
        /// TransactionNumber is a long, so it holds values beyond the int range.
        /// </summary>
        public long TransactionNumber { get; set; }
        public Nullable<System.Guid> TicketItemId { get; set; }
        public Nullable<System.Guid> PackId { get; set; }
        public Nullable<System.Guid> ShipmentItemId { get; set; }
        public Nullable<System.Guid> TransferSentItemId { get; set; }
        public Nullable<System.Guid> TransferReceivedItemId { get; set; }
        /// <summary>
        /// Each From and To pair is nullable, so either side of a link between adjustments or
        /// between inventory items may be absent.
        /// </summary>
        public Nullable<System.Guid> FromInventoryAdjustmentId { get; set; }
        public Nullable<System.Guid> ToInventoryAdjustmentId { get; set; }
        public Nullable<System.Guid> FromInventoryId { get; set; }
        public Nullable<System.Guid> ToInventoryId { get; set; }
        public int AdjustmentType { get; set; }
        public int AdjustmentStatus { get; set; }
        public string AdjustmentDescription { get; set; }
        public decimal LooseWeight { get; set; }
        public decimal PackWeight { get; set; }
        public decimal NetWeight { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal Cost { get; set; }
        public string CostUnitOfMeasure { get; set; }
        public decimal AverageCost { get; set; }
        public bool IsManualCostOverride { get; set; }
        public decimal SalesShrinkage { get; set; }
        /// <summary>
        /// AmountShipped and IsFullyShipped are nullable, so null stays distinct from 0 and false.
        /// </summary>
        public Nullable<decimal> AmountShipped { get; set; }
        public Nullable<bool> IsFullyShipped { get; set; }
        public System.DateTime DateOfAdjustment { get; set; }
        public System.DateTime EntryDate { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
        public decimal CumulativeLoose { get; set; }
        public decimal CumulativePack { get; set; }
        public decimal CumulativeNet { get; set; }
        public decimal CumulativeCost { get; set; }
    
        public virtual Inventory Inventory { get; set; }
        public virtual TicketItem TicketItem { get; set; }
        public virtual TransferSentItem TransferSentItem { get; set; }
        public virtual User User { get; set; }
    }
}
