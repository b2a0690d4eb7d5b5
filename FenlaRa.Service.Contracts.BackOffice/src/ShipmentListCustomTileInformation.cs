using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A shipment load
    /// </summary>
    [DataContract(Name = "ShipmentListCustomTileInformation")]
    public class ShipmentListCustomTileInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ShipmentListCustomTileInformation()
        {
            // Each tile gets a fresh non-empty Id, unlike the other shapes here, which default
            // their ids to Guid.Empty; callers filling from a query must overwrite it or the tile
            // keeps a random id.
            Id = Guid.NewGuid();
            ContractId = Guid.Empty;
            ShipmentNumber = 0;
            InternalShipmentNumber = String.Empty;
            CompanyName = String.Empty;
            Description = String.Empty;
            // Defaults to the current time from DateHelper rather than DateTime.MinValue, so an
            // unfilled tile sorts and filters as if dated now.
            DateInFilter = DateHelper.Now();
            Text1 = String.Empty;
            Text2 = String.Empty;
            Text3 = String.Empty;
            // Text1 to Text4 start empty rather than null so the tile layout can bind all four
            // slots without null checks.
            Text4 = String.Empty;
            ShipToId = Guid.Empty;
            YardId = Guid.Empty;
            // All members are IsRequired, so every one must be set before sending; the empty
            // defaults keep a partly filled tile serializable.
            ContainerNumber = string.Empty;
        }

        /// <summary>
        /// Id of the shipment
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// ShipmentNumber used in reporting
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int64 ShipmentNumber { get; set; }

        /// <summary>
        /// Internal number visible on shipment screens
        /// </summary>
        [DataMember(IsRequired = true)]
        public String InternalShipmentNumber { get; set; }

        /// <summary>
        /// Right/Bottom Text
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Text1 { get; set; }

        /// <summary>
        /// Right/Top Text
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Text2 { get; set; }
        
        /// <summary>
        /// Left/Center Text
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Text3 { get; set; }

        /// <summary>
        /// Left/Right Text (for loose inventories, displays the UnitOfMeasure)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Text4 { get; set; }

        /// <summary>
        /// Customer "Doing Business As Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public String CompanyName { get; set; }

        /// <summary>
        /// Shipment description
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Description { get; set; }

        /// <summary>
        /// Shipment Date (Used in Sorting and Filtering in the UI)
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateInFilter { get; set; }

        /// <summary>
        /// Contract Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        /// <summary>
        /// ShipTo Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ShipToId { get; set; }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Container Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ContainerNumber { get; set; }
    }
}
