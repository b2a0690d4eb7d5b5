/*
 * Describes one inventory item of a yard: its codes and display text, pricing, costing and ledger
 * settings, and optional default unit and location keys. The constructor gives its four child
 * collections empty sets. Virtual navigation properties link the item to its Yard, Location,
 * UnitsOfMeasure and a UserDefinedListValue, and to collections of containers, contract items,
 * inventory adjustments and packs.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Inventory
    {
        /// <summary>
        /// Starts each child collection as an empty HashSet, so callers can add to it without a
        /// null check; a set ignores an element equal to one it already holds.
        /// </summary>
        public Inventory()
        {
            this.Containers = new HashSet<Container>();
            this.ContractItems = new HashSet<ContractItem>();
            this.InventoryAdjustments = new HashSet<InventoryAdjustment>();
            this.Packs = new HashSet<Pack>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// ParentId is a plain Guid, not nullable, so a parent must be given as a value; left unset
        /// it is Guid.Empty.
        /// </summary>
        public System.Guid ParentId { get; set; }
        public string Code { get; set; }
        public string PrintDescription { get; set; }
        public string MenuText { get; set; }
        /// <summary>
        /// The Nullable Guid keys in this block are optional references where null means none,
        /// unlike required Guid keys such as YardId and CommodityTypeUdlvId.
        /// </summary>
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
    
        /// <summary>
        /// Virtual, so a derived proxy can override these navigation properties, which is how
        /// Entity Framework loads them lazily.
        /// </summary>
        public virtual ICollection<Container> Containers { get; set; }
        public virtual ICollection<ContractItem> ContractItems { get; set; }
        public virtual ICollection<InventoryAdjustment> InventoryAdjustments { get; set; }
        public virtual Location Location { get; set; }
        public virtual ICollection<Pack> Packs { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
