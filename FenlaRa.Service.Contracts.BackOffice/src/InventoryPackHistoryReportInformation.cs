namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// The data used to represent the inventory pack history report row and data contract.
    /// </summary>
    [DataContract]
    public class InventoryPackHistoryReportInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryPackHistoryReportInformation()
        {
            // Both ids start as Guid.Empty. All descriptive strings start empty rather than null.
            this.InventoryId = Guid.Empty;
            this.PackId = Guid.Empty;
            this.InventoryCode = string.Empty;
            this.InventoryDescription = string.Empty;
            this.PackDescription = string.Empty;
            this.PackNumber = string.Empty;
            this.BoughtFrom = string.Empty;
            this.Location = string.Empty;
            // ActionDate defaults to the construction time, so a row whose date is never filled in
            // shows that moment.
            this.ActionDate = DateHelper.Now();
            this.Action = string.Empty;
            this.Operator = string.Empty;
            // The gross and tare figures start at zero. NetWeightDefault is not set here and takes
            // the decimal default of zero.
            this.GrossWeightDefault = 0;
            this.TareWeightDefault = 0;
            this.LogChange = 0;
            this.DefaultUnitOfMeasure = string.Empty;
            // The numeric ActionCode and StatusCode start at 0. They sit alongside the Action and
            // Status text, so keep each number and its text consistent when filling a row.
            this.ActionCode = 0;
            this.StatusCode = 0;
            this.Status = string.Empty;
            this.PackInventoryCode = string.Empty;
            // Quantity starts at zero.
            this.Quantity = 0;
        }

        /// <summary>
        /// The actions code for the pack during the current transaction event.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Action { get; set; }

        /// <summary>
        /// The Id of the inventory item for the pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        /// <summary>
        /// The Id of the pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }

        /// <summary>
        /// The inventory item code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        /// <summary>
        /// The inventory item description.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InventoryDescription { get; set; }

        /// <summary>
        /// The number of the yard pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PackNumber { get; set; }

        /// <summary>
        /// The pack action date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime ActionDate { get; set; }

        /// <summary>
        /// The employee where the pack activity occurred.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Operator { get; set; }

        /// <summary>
        /// The gross weight or physical count default of the pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeightDefault { get; set; }

        /// <summary>
        /// The tare weight or physical count variance from default of the pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TareWeightDefault { get; set; }

        /// <summary>
        /// The net weight or physical count of the pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal NetWeightDefault { get; set; }

        /// <summary>
        /// The log change of the pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal LogChange { get; set; }

        /// <summary>
        /// The unit of measure used.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        /// <summary>
        /// The name of the person the inventory was obtained from.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BoughtFrom { get; set; }

        /// <summary>
        /// The location of the pack in the yard.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Location { get; set; }

        /// <summary>
        /// The int value of the action performed on the pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ActionCode { get; set; }

        /// <summary>
        /// The pack description for the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PackDescription { get; set; }

        /// <summary>
        /// The int value of the pack status.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int StatusCode { get; set; }

        /// <summary>
        /// The text value of the status.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Status { get; set; }

        /// <summary>
        /// The inventory code for the pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PackInventoryCode { get; set; }

        /// <summary>
        /// The quantity.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
    }
}
