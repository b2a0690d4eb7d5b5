/*
 * Describes one unit of measure: codes and descriptions, conversion factors to pounds and
 * kilograms under two code sets, default and active flags, and 23 collections of records that
 * refer to this unit. The constructor creates each collection empty. Several record types appear
 * in two or three numbered collections, matching classes such as TransferSentHead and
 * TransferSentItem that hold two separate unit references.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class UnitsOfMeasure
    {
        /// <summary>
        /// Every collection starts as an empty HashSet, so Add works at once on a new unit;
        /// duplicate detection inside each set follows the element type's Equals and GetHashCode.
        /// </summary>
        public UnitsOfMeasure()
        {
            this.Commodities = new HashSet<Commodity>();
            this.Commodities1 = new HashSet<Commodity>();
            this.CommodityPriceLogs = new HashSet<CommodityPriceLog>();
            this.CommodityRewards = new HashSet<CommodityReward>();
            this.Containers = new HashSet<Container>();
            this.ContractHeads = new HashSet<ContractHead>();
            this.ContractItems = new HashSet<ContractItem>();
            this.Inventories = new HashSet<Inventory>();
            this.Inventories1 = new HashSet<Inventory>();
            this.Inventories2 = new HashSet<Inventory>();
            this.LocalComputerScales = new HashSet<LocalComputerScale>();
            this.LocalComputerScaleLogs = new HashSet<LocalComputerScaleLog>();
            this.PriceListValues = new HashSet<PriceListValue>();
            this.PurchaseOrderItems = new HashSet<PurchaseOrderItem>();
            this.QuoteCommodityXLinks = new HashSet<QuoteCommodityXLink>();
            this.ShipmentHeads = new HashSet<ShipmentHead>();
            this.ShipmentItems = new HashSet<ShipmentItem>();
            this.TransferReceivedItems = new HashSet<TransferReceivedItem>();
            // TransferSentHead has two UnitsOfMeasure references and this class has two
            // TransferSentHead sets; nothing in either class fixes which set pairs with which
            // reference.
            this.TransferSentHeads = new HashSet<TransferSentHead>();
            this.TransferSentHeads1 = new HashSet<TransferSentHead>();
            this.TransferSentItems = new HashSet<TransferSentItem>();
            this.TransferSentItems1 = new HashSet<TransferSentItem>();
            this.VoidInvoiceShipmentItems = new HashSet<VoidInvoiceShipmentItem>();
        }
    
        public System.Guid Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string NtepCode { get; set; }
        /// <summary>
        /// Each conversion factor is a decimal stored on its own: setting NtepLbConv to 2000 does
        /// not recompute NtepKgConv.
        /// </summary>
        public decimal NtepLbConv { get; set; }
        public decimal NtepKgConv { get; set; }
        public string UserCode { get; set; }
        /// <summary>
        /// The user factor pair is independent of the Ntep pair, so the two sets may disagree for
        /// the same unit.
        /// </summary>
        public decimal UserLbConv { get; set; }
        public decimal UserKgConv { get; set; }
        /// <summary>
        /// DefaultLarge and DefaultSmall are per-row flags; this class cannot stop several units
        /// from being marked as the default at once.
        /// </summary>
        public bool DefaultLarge { get; set; }
        public bool DefaultSmall { get; set; }
        /// <summary>
        /// IsActive defaults to false on a new instance, so a unit created here is inactive until
        /// the flag is set.
        /// </summary>
        public bool IsActive { get; set; }
    
        public virtual ICollection<Commodity> Commodities { get; set; }
        public virtual ICollection<Commodity> Commodities1 { get; set; }
        public virtual ICollection<CommodityPriceLog> CommodityPriceLogs { get; set; }
        public virtual ICollection<CommodityReward> CommodityRewards { get; set; }
        public virtual ICollection<Container> Containers { get; set; }
        public virtual ICollection<ContractHead> ContractHeads { get; set; }
        public virtual ICollection<ContractItem> ContractItems { get; set; }
        public virtual ICollection<Inventory> Inventories { get; set; }
        public virtual ICollection<Inventory> Inventories1 { get; set; }
        public virtual ICollection<Inventory> Inventories2 { get; set; }
        public virtual ICollection<LocalComputerScale> LocalComputerScales { get; set; }
        public virtual ICollection<LocalComputerScaleLog> LocalComputerScaleLogs { get; set; }
        public virtual ICollection<PriceListValue> PriceListValues { get; set; }
        public virtual ICollection<PurchaseOrderItem> PurchaseOrderItems { get; set; }
        public virtual ICollection<QuoteCommodityXLink> QuoteCommodityXLinks { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads { get; set; }
        public virtual ICollection<ShipmentItem> ShipmentItems { get; set; }
        public virtual ICollection<TransferReceivedItem> TransferReceivedItems { get; set; }
        public virtual ICollection<TransferSentHead> TransferSentHeads { get; set; }
        public virtual ICollection<TransferSentHead> TransferSentHeads1 { get; set; }
        public virtual ICollection<TransferSentItem> TransferSentItems { get; set; }
        public virtual ICollection<TransferSentItem> TransferSentItems1 { get; set; }
        public virtual ICollection<VoidInvoiceShipmentItem> VoidInvoiceShipmentItems { get; set; }
    }
}
