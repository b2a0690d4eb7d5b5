/*
 * Holds one line of a ticket: the commodity, price, weights, quantity and amounts in both base and
 * assigned currency, with its deductions, taxes, logs, inventory adjustments and vehicle numbers
 * attached. TicketHeadId and TicketHead tie it to its header. Stored totals such as NetWeight and
 * ExtendedAmount are plain fields, and nothing in this class recomputes them when price, weights
 * or deductions change, so code that edits one value must update the dependent ones itself.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TicketItem
    {
        /// <summary>
        /// Starts all six collections as empty HashSets, so deductions, taxes and logs can be added
        /// straight away.
        /// </summary>
        public TicketItem()
        {
            this.InventoryAdjustments = new HashSet<InventoryAdjustment>();
            this.TicketItemDeductions = new HashSet<TicketItemDeduction>();
            this.TicketItemDeductionLogs = new HashSet<TicketItemDeductionLog>();
            this.TicketItemLogs = new HashSet<TicketItemLog>();
            this.TicketItemTaxes = new HashSet<TicketItemTax>();
            this.VehicleIdentificationNumbers = new HashSet<VehicleIdentificationNumber>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid TicketHeadId { get; set; }
        public System.Guid CommodityId { get; set; }
        public Nullable<System.Guid> PackId { get; set; }
        /// <summary>
        /// Sequence is an int with no uniqueness or range check here.
        /// </summary>
        public int Sequence { get; set; }
        public string PrintDescription { get; set; }
        /// <summary>
        /// Each money value comes in a base and an assigned-currency pair. The class does not
        /// convert between them or check them against CurrencyId.
        /// </summary>
        public decimal Price { get; set; }
        public decimal PriceInAssignedCurrency { get; set; }
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// Gross, tare and net are stored separately. A gross of 1,200 and a tare of 200 fit a net
        /// of 1,000, but nothing here enforces that.
        /// </summary>
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal ExtendedAmount { get; set; }
        public decimal ExtendedAmountInAssignedCurrency { get; set; }
        public string ScaleUsed { get; set; }
        /// <summary>
        /// PointsAwarded is a decimal while RewardPerUnit is an int, so fractional points fit only
        /// in the first.
        /// </summary>
        public decimal PointsAwarded { get; set; }
        public int RewardPerUnit { get; set; }
        public System.DateTime DateCreated { get; set; }
        public string ScaleUnit { get; set; }
        public int TicketItemStatus { get; set; }
        public decimal ScaleGrossWeight { get; set; }
        public decimal ScaleTareWeight { get; set; }
        public string PriceList { get; set; }
        public decimal NetWeight { get; set; }
        public decimal Quantity { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
        public Nullable<System.Guid> QuoteCommodityId { get; set; }
        /// <summary>
        /// Kept separately because TareWeight itself cannot be null.
        /// </summary>
        public bool HasTareWeightBeenEntered { get; set; }
        public Nullable<System.Guid> PurchaseOrderItemId { get; set; }
        public string SerialNumber { get; set; }
        public string Notes { get; set; }
        public decimal TruckPercentage { get; set; }
        public bool WasPricedManually { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual ICollection<InventoryAdjustment> InventoryAdjustments { get; set; }
        public virtual Pack Pack { get; set; }
        public virtual PurchaseOrderItem PurchaseOrderItem { get; set; }
        public virtual QuoteCommodityXLink QuoteCommodityXLink { get; set; }
        public virtual TicketHead TicketHead { get; set; }
        public virtual ICollection<TicketItemDeduction> TicketItemDeductions { get; set; }
        public virtual ICollection<TicketItemDeductionLog> TicketItemDeductionLogs { get; set; }
        public virtual ICollection<TicketItemLog> TicketItemLogs { get; set; }
        public virtual ICollection<TicketItemTax> TicketItemTaxes { get; set; }
        public virtual ICollection<VehicleIdentificationNumber> VehicleIdentificationNumbers { get; set; }
    }
}
