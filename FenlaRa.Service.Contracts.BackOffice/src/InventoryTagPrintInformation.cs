using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Data Contract For Inventory Print Info
    /// Used With Print Inventory Tags
    /// </summary>
    [DataContract]
    public class InventoryTagPrintInformation
    {
        /// <summary>
        /// Initializes the <see cref="InventoryTagPrintInformation"/>
        /// </summary>
        public InventoryTagPrintInformation()
        {
            // The Default weight fields sit beside GrossWeight, TareWeight and NetWeight and pair
            // with DefaultUnitOfMeasure, while the plain weight fields pair with UnitOfMeasure.
            // Both sets start at 0M and must be filled separately.
            InventoryId = Guid.Empty;
            Code = string.Empty;
            PackId = Guid.Empty;
            // HasCustomer and HasLocation are separate flags from the Customer and Location
            // strings. Both flags start false while the strings start empty, so a printer should
            // not infer one from the other.
            HasCustomer = false;
            HasLocation = false;
            PackCount = 0;
            Location = string.Empty;
            Customer = string.Empty;
            LocationRow = string.Empty;
            DefaultUnitOfMeasure = string.Empty;
            UnitOfMeasure = string.Empty;
            // PackListNumber is nullable, and null means the pack has no pack list yet. Because
            // the member is required, it is sent as an explicit nil element rather than left out.
            PackListNumber = null;
            TagNumber = string.Empty;
            // DateClosed starts null for a pack that is still open. As with every member here,
            // IsRequired makes the element mandatory in the message, not non-null.
            DateClosed = null;
            PackType = string.Empty;
            GrossWeight = 0M;
            TareWeight = 0M;
            NetWeight = 0M;
            DefaultGrossWeight = 0M;
            DefaultTareWeight = 0M;
            DefaultNetWeight = 0M;
            YardName = string.Empty;
            // Quantity is a decimal, so fractional quantities are allowed. PackCount, by contrast,
            // is an int.
            Quantity = 0M;
        }

        /// <summary>
        /// Gets or sets if Identification Number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
        /// <summary>
        /// Gets or sets theCode
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the Pack Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }
        /// <summary>
        /// Gets or sets the Has customer
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasCustomer { get; set; }
        /// <summary>
        /// Gets or sets the Has Location
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasLocation { get; set; }
        /// <summary>
        /// Gets or sets the pack count
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PackCount { get; set; }
        /// <summary>
        /// Gets or sets the Location
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Location { get; set; }
        /// <summary>
        /// Gets or sets the customer
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Customer { get; set; }

        /// <summary>
        /// Gets or sets the location row
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LocationRow { get; set; }

        /// <summary>
        /// Gets or sets the Default unit of measure name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// Gets or sets the Pack List Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public long? PackListNumber { get; set; }
        /// <summary>
        /// Gets or sets the tag number
        /// </summary>
        [DataMember(IsRequired = true)]
        public string TagNumber { get; set; }
        /// <summary>
        /// Gets or sets the date closed
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
        /// <summary>
        /// Gets or sets the pack type
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PackType { get; set; }
        /// <summary>
        /// Gets or sets the gross weight
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the tare weight
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// Gets or sets the net weight
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// Gets or sets the Default gross weight
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal DefaultGrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the Default tare weight
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal DefaultTareWeight { get; set; }

        /// <summary>
        /// Gets or sets the Default net weight
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal DefaultNetWeight { get; set; }
        /// <summary>
        /// Gets or sets the Yard Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the quantity
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
    }
}
