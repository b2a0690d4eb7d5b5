/*
 * Links an inventory item to a commodity with two decimal shares, CommodityPercentage and
 * CostPercentage, and has navigations to both ends.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class InventoryCommodityXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid InventoryId { get; set; }
        public System.Guid CommodityId { get; set; }
        public decimal CommodityPercentage { get; set; }
        public decimal CostPercentage { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual Inventory Inventory { get; set; }
    }
}
