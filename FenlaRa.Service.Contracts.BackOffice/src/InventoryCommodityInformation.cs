namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The data contract used to represent a single commodity to inventory.
    /// </summary>
    [DataContract]
    public class InventoryCommodityInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryCommodityInformation()
        {
            // Every id starts as Guid.Empty. The link is meaningless until both CommodityId and
            // InventoryId are set.
            this.Id = Guid.Empty;
            this.CommodityId = Guid.Empty;
            this.InventoryId = Guid.Empty;
            // Both percentages are decimals starting at zero, so a fresh link contributes nothing
            // to the commodity or cost split.
            this.CommodityPercentage = 0;
            this.CostPercentage = 0;
        }

        /// <summary>
        /// The id of the commodity to inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The id of the commodity.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// The id of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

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
    }
}
