using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A shipment load
    /// </summary>
    [DataContract(Name = "ShipmentViewerInformation")]
    public class ShipmentViewerInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ShipmentViewerInformation()
        {
            // ShipmentNumber starts at 0, which callers can treat as not yet filled.
            ShipmentNumber = 0;
            CustomerNumber = string.Empty;
            // DateCreated defaults to the current time from DateHelper, and it is the member the
            // viewer filter sorts on, so an unfilled row sorts as newest.
            DateCreated = DateHelper.Now();
            InventoryCode = string.Empty;
            PrintDescription = string.Empty;
            // NetWeight is a decimal in the units named by UnitOfMeasure; the two must be read
            // together.
            NetWeight = decimal.Zero;
            UnitOfMeasure = string.Empty;
        }

        /// <summary>
        /// System Shipment Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int64 ShipmentNumber { get; set; }

        /// <summary>
        /// Customer Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public String CustomerNumber { get; set; }

        /// <summary>
        /// Inventory code
        /// </summary>
        [DataMember(IsRequired = true)]
        public String InventoryCode { get; set; }

        /// <summary>
        /// Print Description
        /// </summary>
        [DataMember(IsRequired = true)]
        public String PrintDescription { get; set; }

        /// <summary>
        /// Net Weigth
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal NetWeight { get; set; }

        /// <summary>
        /// UOM
        /// </summary>
        [DataMember(IsRequired = true)]
        public String UnitOfMeasure { get; set; }

        /// <summary>
        /// Date on the shipment, this is the field that will sort the filter
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
    }
}
