namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The data contract used to represent a single inventory.
    /// </summary>
    [DataContract]
    public class InventoryInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryInformation()
        {
            // A fresh Guid means each instance built in code has its own key before it is saved.
            // Deserialized instances keep the Id that was sent, because the data contract
            // serializer does not run this constructor.
            this.Id = Guid.NewGuid();
            // Guid.Empty marks that no yard is assigned yet. The caller must set a real yard
            // before this item means anything.
            this.YardId = Guid.Empty;
            this.Code = string.Empty;
            this.IsDisabled = false;
            // The timestamp is taken when the object is constructed, not when it is saved. Set it
            // again if the object is kept around before it is sent.
            this.LastModifiedDate = DateHelper.Now();
            this.PrintDescription = string.Empty;
            this.Taxable = false;
            // Optional links use null for "none", while required links such as CommodityTypeUdlvId
            // use Guid.Empty. Keep this split so nullable and non-nullable members stay distinct
            // on the wire.
            this.PackTypeUdlvId = null;
            // The commodity type is not nullable, so Guid.Empty stands for "not chosen" until the
            // caller sets it.
            this.CommodityTypeUdlvId = Guid.Empty;
            this.ReportGroupTypeUdlvId = null;
            this.DefaultUomId = null;
            // Price and MinPrice start at zero with no unit of measure. A price of 0 with a null
            // unit can therefore mean "never priced".
            this.Price = 0m;
            this.PriceUomId = null;
            this.MinPrice = 0m;
            this.MinPriceUomId = null;
            // Empty colour strings and a TextSize of 0 leave the menu styling unset here.
            // InventoryListInformation instead starts with concrete colours and size 12.
            this.ForegroundColor = string.Empty;
            this.BackgroundColor = string.Empty;
            this.TextSize = 0;
            this.MenuText = string.Empty;
            this.UnitInventory = string.Empty;
            this.GeneralLedgerIdCode = string.Empty;
            // All six ledger links start as null, meaning no ledger mapping for purchases, sales
            // or cost of goods in either the third-party or the related-company case.
            this.GlPurchasesThirdPartyUdlvId = null;
            this.GlSalesThirdPartyUdlvId = null;
            this.GlCogsThirdPartyUdlvId = null;
            this.GlPurchasesRelatedCompanyUdlvId = null;
            this.GlSalesRelatedCompanyUdlvId = null;
            this.GlCogsRelatedCompanyUdlvId = null;
            this.IsParentItem = false;
            // A non-nullable ParentId uses Guid.Empty as "no parent". Read it together with
            // IsParentItem.
            this.ParentId = Guid.Empty;
            this.InventoryProcessingDisabled = false;
            // Cost, tolerance and shrinkage all begin at zero. SalesShrinkage is a percent, so 0
            // applies no shrinkage.
            this.AverageCost = 0;
            this.ShippingTolerance = 0;
            // The location and row ids start as null. Their display strings, DefaultLocation and
            // DefaultRow, are not set here.
            this.DefaultLocationId = null;
            this.DefaultLocationRowId = null;
            this.QuantityRequired = false;
            this.AccountClass = string.Empty;
            this.SalesShrinkage = 0;
        }

        /// <summary>
        /// A Guid that uniquiely identified a single inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// A Guid that identifies the yard of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// The code associated with the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        /// <summary>
        /// Do we want this inventory item to be disabled.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// The date the inventory was last modified.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// The printed description of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// Is the inventory taxable.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool Taxable { get; set; }

        /// <summary>
        /// The type of pack associated to the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? PackTypeUdlvId { get; set; }

        /// <summary>
        /// The type of commodity associated to the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CommodityTypeUdlvId { get; set; }

        /// <summary>
        /// The type of report group associated to the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ReportGroupTypeUdlvId { get; set; }

        /// <summary>
        /// The default unit of measure code for the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DefaultUom { get; set; }

        /// <summary>
        /// The default unit of measure for the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? DefaultUomId { get; set; }

        /// <summary>
        /// The price of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// The minimum price of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal MinPrice { get; set; }

        /// <summary>
        /// The unit of measure of the minimum price.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? MinPriceUomId { get; set; }

        /// <summary>
        /// The color of the inventory foreground text.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ForegroundColor { get; set; }

        /// <summary>
        /// The color of the inventroy background.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BackgroundColor { get; set; }

        /// <summary>
        /// The text size of the menu.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TextSize { get; set; }

        /// <summary>
        /// The menu item text.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string MenuText { get; set; }

        /// <summary>
        /// The unit inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitInventory { get; set; }

        /// <summary>
        /// The general ledger identifier code for the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string GeneralLedgerIdCode { get; set; }

        /// <summary>
        /// Gl purchase third party.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GlPurchasesThirdPartyUdlvId { get; set; }

        /// <summary>
        /// Gl sales third party.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GlSalesThirdPartyUdlvId { get; set; }

        /// <summary>
        /// Gl cogs third party.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GlCogsThirdPartyUdlvId { get; set; }

        /// <summary>
        /// Gl purchase related company.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GlPurchasesRelatedCompanyUdlvId { get; set; }

        /// <summary>
        /// Gl sales related company.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GlSalesRelatedCompanyUdlvId { get; set; }

        /// <summary>
        /// Gl cogs related company.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GlCogsRelatedCompanyUdlvId { get; set; }

        /// <summary>
        /// Identifies that this item is a parent inventory item and not a child item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsParentItem { get; set; }

        /// <summary>
        /// A list of all of the commodities.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> Commodities { get; set; }

        /// <summary>
        /// The unit of measure of the price.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? PriceUomId { get; set; }

        /// <summary>
        /// The parent ID of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        /// <summary>
        /// Identifies that processing should be disabled for this item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool InventoryProcessingDisabled { get; set; }

        /// <summary>
        /// The average cost of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AverageCost { get; set; }

        /// <summary>
        /// The unit of measure of the average cost of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string AverageCostUnitOfMeasure { get; set; }

        /// <summary>
        /// The shipping tolerance of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShippingTolerance { get; set; }

        /// <summary>
        /// The default location of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? DefaultLocationId { get; set; }

        /// <summary>
        /// The default row Id inside that location of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? DefaultLocationRowId { get; set; }

        /// <summary>
        /// The default location of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DefaultLocation { get; set; }

        /// <summary>
        /// The default row inside that location of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DefaultRow { get; set; }

        /// <summary>
        /// Do we require a quantity to be entered for packs.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool QuantityRequired { get; set; }

        /// <summary>
        /// Account Class used for journaling Yard Adjustment Transactions.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string AccountClass { get; set; }

        /// <summary>
        /// Sales shrinkage amount in percent for Sales.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal SalesShrinkage { get; set; }
    }
}
