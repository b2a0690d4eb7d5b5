namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The data contract used to represent a single commodity to inventory.
    /// </summary>
    [DataContract]
    public class InventoryCommodityExtendedInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryCommodityExtendedInformation()
        {
            // Guid.Empty means no commodity has been selected yet.
            this.CommodityId = Guid.Empty;
            // The list is created empty so callers can add to it without a null check.
            // Deserialization does not run this constructor, so the sent list is used as is.
            this.RelatedParentInventoryList = new List<InventoryListInformation>();
        }

        /// <summary>
        /// The id of the commodity.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// A list of all of the related parent inventory items.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> RelatedParentInventoryList { get; set; }
    }
}
