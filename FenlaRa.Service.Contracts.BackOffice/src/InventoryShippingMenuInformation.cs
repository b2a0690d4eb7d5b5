namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The data used to represent the Inventory Shipping Menu report row and data contract.
    /// </summary>
    [DataContract]
    public class InventoryShippingMenuInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryShippingMenuInformation()
        {
            // The row starts with an empty id and code.
            this.InventoryId = Guid.Empty;
            this.Code = string.Empty;
            this.PrintDescription = string.Empty;
            // All cost and quantity figures start at zero, including the amount committed to
            // contract.
            this.AverageCost = 0;
            this.CurrentCumulativeLoose = 0;
            this.CurrentCumulativeNet = 0;
            this.CurrentCumulativePack = 0;
            this.CurrentCumulativeCost = 0;
            this.CurrentCommittedToContract = 0;
            this.UnitOfMeasure = string.Empty;
            // The pack counts are whole numbers split by pack state: held, manifest, shipped,
            // transferred and closed. Each starts at zero.
            this.HeldPackCount = 0;
            this.ManifestPackCount = 0;
            this.ShippedPackCount = 0;
            this.TransferredPackCount = 0;
            this.ClosedPackCount = 0;
        }

        /// <summary>
        /// The Id associated to an inventory item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        /// <summary>
        /// The code that represents an inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        /// <summary>
        /// The description of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// The current average cost of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AverageCost { get; set; }

        /// <summary>
        /// The current cumulative loose for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CurrentCumulativeLoose { get; set; }

        /// <summary>
        /// The current cumulative net for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CurrentCumulativeNet { get; set; }

        /// <summary>
        /// The current cumulative pack for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CurrentCumulativePack { get; set; }

        /// <summary>
        /// The current cumulative cost for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CurrentCumulativeCost { get; set; }

        /// <summary>
        /// The unit of measure code for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// The current committed to contract for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CurrentCommittedToContract { get; set; }

        /// <summary>
        /// The held pack count for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 HeldPackCount { get; set; }

        /// <summary>
        /// The manifest pack count for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 ManifestPackCount { get; set; }

        /// <summary>
        /// The shipped pack count for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 ShippedPackCount { get; set; }

        /// <summary>
        /// The transfered pack count for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 TransferredPackCount { get; set; }

        /// <summary>
        /// The closed pack count for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 ClosedPackCount { get; set; }
    }
}
