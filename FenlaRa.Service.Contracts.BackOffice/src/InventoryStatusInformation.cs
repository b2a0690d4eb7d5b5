namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The data used to represent the inventory status report row and data contract.
    /// </summary>
    [DataContract]
    public class InventoryStatusInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryStatusInformation()
        {
            // The row starts with an empty id and code, and every cumulative figure at zero. An
            // unfilled row therefore shows zero quantities and cost.
            this.InventoryId = Guid.Empty;
            this.Code = string.Empty;
            this.PrintDescription = string.Empty;
            this.AverageCost = 0;
            this.CurrentCumulativeLoose = 0;
            this.CurrentCumulativeNet = 0;
            this.CurrentCumulativePack = 0;
            this.CurrentCumulativeCost = 0;
            this.UnitOfMeasure = string.Empty;
            // Both dates default to the moment of construction rather than to a minimum date. An
            // item never adjusted would otherwise show this construction time.
            this.LastAdjustmentDate = DateHelper.Now();
            this.EntryDate = DateHelper.Now();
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
        /// The last adjustment date to the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime LastAdjustmentDate { get; set; }

        /// <summary>
        /// The date entered for the specified inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }
    }
}
