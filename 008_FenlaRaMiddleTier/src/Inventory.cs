namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Inventory
    {
        public Inventory()
        {
            this.Containers = new HashSet<Container>();
            this.ContractItems = new HashSet<ContractItem>();
            this.InventoryAdjustmentLockings = new HashSet<InventoryAdjustmentLocking>();
            this.InventoryAdjustments = new HashSet<InventoryAdjustment>();
            this.InventoryCommodityXLinks = new HashSet<InventoryCommodityXLink>();
            this.MenuButtons = new HashSet<MenuButton>();
            this.MultiYardParentInventoryXLinks = new HashSet<MultiYardParentInventoryXLink>();
            this.PackLogs = new HashSet<PackLog>();
            this.Packs = new HashSet<Pack>();
            this.TransferReceivedItems = new HashSet<TransferReceivedItem>();
            this.TransferSentItems = new HashSet<TransferSentItem>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid ParentId { get; set; }
        public string Code { get; set; }
        public string PrintDescription { get; set; }
        public string MenuText { get; set; }
        public Nullable<System.Guid> PackTypeUdlvId { get; set; }
        public System.Guid CommodityTypeUdlvId { get; set; }
        public Nullable<System.Guid> ReportGroupTypeUdlvId { get; set; }
        public Nullable<System.Guid> GlPurchasesThirdPartyUdlvId { get; set; }
        public Nullable<System.Guid> GlSalesThirdPartyUdlvId { get; set; }
        public Nullable<System.Guid> GlCogsThirdPartyUdlvId { get; set; }
        public Nullable<System.Guid> GlPurchasesRelatedCompanyUdlvId { get; set; }
        public Nullable<System.Guid> GlSalesRelatedCompanyUdlvId { get; set; }
        public Nullable<System.Guid> GlCogsRelatedCompanyUdlvId { get; set; }
        public Nullable<System.Guid> DefaultUomId { get; set; }
        public Nullable<System.Guid> MinPriceUomId { get; set; }
        public Nullable<System.Guid> PriceUomId { get; set; }
        public Nullable<System.Guid> DefaultLocationId { get; set; }
        public Nullable<System.Guid> DefaultLocationRowId { get; set; }
        public bool IsDisabled { get; set; }
        public System.DateTime LastModifiedDate { get; set; }
        public bool Taxable { get; set; }
        public string DefaultUom { get; set; }
        public decimal Price { get; set; }
        public decimal MinPrice { get; set; }
        public string ForegroundColor { get; set; }
        public string BackgroundColor { get; set; }
        public int TextSize { get; set; }
        public string UnitInventory { get; set; }
        public string GeneralLedgerIdCode { get; set; }
        public bool IsParentItem { get; set; }
        public bool InventoryProcessingDisabled { get; set; }
        public decimal AverageCost { get; set; }
        public string AverageCostUnitOfMeasure { get; set; }
        public decimal ShippingTolerance { get; set; }
        public bool QuantityRequired { get; set; }
        public string AccountClass { get; set; }
        public decimal SalesShrinkage { get; set; }
    
        public virtual ICollection<Container> Containers { get; set; }
        public virtual ICollection<ContractItem> ContractItems { get; set; }
        public virtual ICollection<InventoryAdjustmentLocking> InventoryAdjustmentLockings { get; set; }
        public virtual ICollection<InventoryAdjustment> InventoryAdjustments { get; set; }
        public virtual ICollection<InventoryCommodityXLink> InventoryCommodityXLinks { get; set; }
        public virtual Location Location { get; set; }
        public virtual LocationRow LocationRow { get; set; }
        public virtual ICollection<MenuButton> MenuButtons { get; set; }
        public virtual ICollection<MultiYardParentInventoryXLink> MultiYardParentInventoryXLinks { get; set; }
        public virtual ICollection<PackLog> PackLogs { get; set; }
        public virtual ICollection<Pack> Packs { get; set; }
        public virtual ICollection<TransferReceivedItem> TransferReceivedItems { get; set; }
        public virtual ICollection<TransferSentItem> TransferSentItems { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure1 { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure2 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue1 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue2 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue3 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue4 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue5 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue6 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue7 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue8 { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
