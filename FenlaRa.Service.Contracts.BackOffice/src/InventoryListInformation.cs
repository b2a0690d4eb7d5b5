namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The data contract used to represent a single inventory list item.
    /// </summary>
    [DataContract]
    public class InventoryListInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryListInformation()
        {
            // Unlike InventoryInformation, the Id starts as Guid.Empty. These rows are expected to
            // take their key from existing data rather than create a new one.
            this.Id = Guid.Empty;
            this.YardId = Guid.Empty;
            this.IsDisabled = false;
            this.PrintDescription = string.Empty;
            this.Code = string.Empty;
            this.DefaultUnitOfMeasure = string.Empty;
            this.PackType = string.Empty;
            // On-hand, available and packed totals all start at zero. A row that is never filled
            // in therefore reports no stock rather than null.
            this.TotalOnHand = 0;
            this.TotalAvailable = 0;
            this.TotalPacked = 0;
            this.Price = 0;
            this.PriceUomId = null;
            this.PriceUnitOfMeasure = string.Empty;
            this.Yard = string.Empty;
            // These defaults give white text on a black background at size 12, so a row with no
            // styling set still renders readably.
            this.ForegroundColor = "#FFFFFF";
            this.BackgroundColor = "#000000";
            this.TextSize = 12;
            this.MenuText = string.Empty;
            this.IsParentItem = false;
            // Guid.Empty means the row has no parent item.
            this.ParentId = Guid.Empty;
            this.AverageCost = 0;
            // TotalCost starts at zero together with AverageCost. CumulativeLoose and NetWeight
            // are not set here and take the decimal default of zero.
            this.TotalCost = 0;
            // A null report group means the row belongs to no report group.
            this.ReportGroupTypeUdlvId = null;
            this.SalesShrinkage = 0;
        }

        /// <summary>
        /// A Guid that uniquiely identifies the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The code for the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        /// <summary>
        /// The default unit of measure code for the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        /// <summary>
        /// Pack type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PackType { get; set; }

        /// <summary>
        /// The total on hand.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalOnHand { get; set; }

        /// <summary>
        /// The total available for the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalAvailable { get; set; }

        /// <summary>
        /// The inventory price.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// The price unit of measure.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PriceUnitOfMeasure { get; set; }

        /// <summary>
        /// Is the inventory disabled.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// The inventory yard.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Yard { get; set; }

        /// <summary>
        /// The color of the foreground text.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ForegroundColor { get; set; }

        /// <summary>
        /// The color of the background.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BackgroundColor { get; set; }

        /// <summary>
        /// The size of the text.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TextSize { get; set; }

        /// <summary>
        /// The text for the menu.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string MenuText { get; set; }

        /// <summary>
        /// A Guid that uniquiely identifies the yard.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Identifies that this is a parent inventory item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsParentItem { get; set; }

        /// <summary>
        /// The Id of the parent inventory item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        /// <summary>
        /// The printed description of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// The cumulative loose.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CumulativeLoose { get; set; }

        /// <summary>
        /// The cumulative net weight.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// The average cost for the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AverageCost { get; set; }

        /// <summary>
        /// The commodity percentage.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CommodityPercentage { get; set; }

        /// <summary>
        /// The cost percentage.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CostPercentage { get; set; }

        /// <summary>
        /// The unit of measure id for the price.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? PriceUomId { get; set; }

        /// <summary>
        /// The default unit of measure id for the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? DefaultUomId { get; set; }

        /// <summary>
        /// The total number of packs on hand.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalPacked { get; set; }

        /// <summary>
        /// The total inventory cost.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalCost { get; set; }

        /// <summary>
        /// The type of report group associated to the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ReportGroupTypeUdlvId { get; set; }

        /// <summary>
        /// Sales shrinkage amount in percent for Sales.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal SalesShrinkage { get; set; }
    }
}
