/*
 * Defines the serializable contracts for a sent transfer: a header with its carrier, weight, lock
 * and void data, and the lines it owns in Items. Every member is marked required, so a message
 * that lacks any member fails to deserialize. DataContractSerializer does not run constructors
 * when it reads a message, so the defaults set here apply only to objects built with new. A line
 * links back to its header through TransferSentHeadId, which starts as Guid.Empty, so the caller
 * must copy the header's Id into each line it adds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.MiddleTier;
using FenlaRa.GeneralLedger.Objects;

namespace FenlaRa.Service.Contracts.BackOffice
{
    #region Data Contracts

    /// <summary>
    /// Header of a transfer sent from YardId to ToYardId; it owns its item list and may point to a
    /// pack list and a ticket.
    /// </summary>
    [DataContract]
    public class TransferSentHeadInformation
    {
        /// <summary>
        /// Sets a default for nearly every member so that a header built in code can be serialized
        /// at once, with no required string or list left null by accident.
        /// </summary>
        public TransferSentHeadInformation()
        {
            // A fresh key per instance lets lines be given this Id as their TransferSentHeadId
            // before anything is saved.
            Id = Guid.NewGuid();
            // YardId and ToYardId both start as Guid.Empty; nothing here stops them from being
            // equal or from staying empty.
            YardId = Guid.Empty;
            FromYardName = string.Empty;
            ToYardId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            // Carrier and bill-of-lading fields start null rather than empty, so null means no
            // carrier has been picked.
            BillOfLadingNameUdlvId = null;
            CarrierId = null;
            CarrierName = null;
            CarrierCustomerNumber = null;
            CarrierAddress1 = null;
            CarrierAddress2 = null;
            CarrierCity = null;
            CarrierState = null;
            CarrierZip = null;
            CarrierCountry = null;
            // The header has both a required unit id and a nullable scale unit id, and each has a
            // matching name string, so an id and its name are set separately and can disagree.
            UnitOfMeasureId = Guid.Empty;
            // DateCreated and ExpectedDate each call DateHelper.Now on their own, so the two
            // values may differ by the time between the calls.
            DateCreated = DateHelper.Now();
            TransferNumber = 0;
            // Shipped, delivered and void dates stay null until those events happen.
            DateShipped = null;
            DateDelivered = null;
            // The three weights are set independently and nothing here derives NetWeight. For
            // example, with GrossWeight 1000 and TareWeight 200, NetWeight stays 0 until the
            // caller sets it to 800.
            GrossWeight = 0m;
            TareWeight = 0m;
            NetWeight = 0m;
            UnitOfMeasure = string.Empty;
            DeliveryVehicleIdNumber = string.Empty;
            DriverName = string.Empty;
            Description = string.Empty;
            // ShipmentType and TransferStatus are plain ints starting at zero, the same pattern
            // the received header uses.
            ShipmentType = 0;
            TransferStatus = 0;
            VoidDate = null;
            VoidedByUserId = null;
            VoidReason = null;
            // TransferPackListHeadId and TicketHeadId start null, meaning the transfer points to
            // no pack list and no ticket yet.
            TransferPackListHeadId = null;
            // Null freight charge means none entered, which differs from a charge of zero.
            FreightCharge = null;
            TicketHeadId = null;
            // Lines are not linked here; each line added must carry this header's Id.
            Items = new List<TransferSentItemInformation>();
            BookingNumber = string.Empty;
            OrderNumber = string.Empty;
            // Zero is the starting print option; the meanings of other values are not defined in
            // this class.
            InventoryTagPrintOption = 0;
            // Lock members start null, which is the unlocked state.
            LockedByUserId = null;
            LockedOn = null;
            LockedWorkstation = null;
            InternalTransferNumber = string.Empty;
            IsFinished = false;
            // Nullable so that unset can be told apart from an explicit false.
            AllowAdditionalMaterials = null;
            // Both freight flags start false even while FreightCharge is null, so a flag can be
            // false with no charge entered.
            FactorFreightChargeInCost = false;
            AutoCreateFreight = false;
            // ExpectedDate is not nullable and defaults to now, so a new transfer is expected on
            // the day it is created.
            ExpectedDate = DateHelper.Now();
            // The scale unit id starts null while the unit name starts empty.
            ScaleUnitOfMeasureId = null;
            ScaleUnitOfMeasure = string.Empty;
        }

        /// <summary>
        /// Id is the key that lines, pack lists and received transfers refer back to.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ToYardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public long TransferNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryVehicleIdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string DriverName { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public int ShipmentType { get; set; }

        [DataMember(IsRequired = true)]
        public int TransferStatus { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateDelivered { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? VoidDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VoidedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TransferPackListHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TicketHeadId { get; set; }

        /// <summary>
        /// Nullable, so a client must check HasValue before using it in cost math.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? FreightCharge { get; set; }

        /// <summary>
        /// The list is replaced wholesale on deserialization; a null list in the message gives a
        /// null Items, not an empty one.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<TransferSentItemInformation> Items { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ScaleUnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? BillOfLadingNameUdlvId { get; set; }

        /// <summary>
        /// CarrierId and the carrier text members below start null together; the text members are
        /// copies of carrier details carried for display.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CarrierId { get; set; }

        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string OrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int InventoryTagPrintOption { get; set; }

        // Helper Properties
        [DataMember(IsRequired = true)]
        public string FromYardName { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierName { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierCity { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierState { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierZip { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierCountry { get; set; }

        /// <summary>
        /// Like the other carrier members, this starts null, so display code should handle null as
        /// well as empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CarrierCustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? LockedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LockedOn { get; set; }

        [DataMember(IsRequired = true)]
        public string LockedWorkstation { get; set; }

        [DataMember(IsRequired = true)]
        public string InternalTransferNumber { get; set; }

        /// <summary>
        /// Plain bool that starts false, unlike AllowAdditionalMaterials, which has a third, unset
        /// state.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsFinished { get; set; }

        [DataMember(IsRequired = true)]
        public bool? AllowAdditionalMaterials { get; set; }

        [DataMember(IsRequired = true)]
        public bool FactorFreightChargeInCost { get; set; }

        [DataMember(IsRequired = true)]
        public bool AutoCreateFreight { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime ExpectedDate { get; set; }

        /// <summary>
        /// Starts null; a transfer that was never voided carries no reason object.
        /// </summary>
        [DataMember(IsRequired = true)]
        public VoidReasonInformation VoidReason { get; set; }
    }

    /// <summary>
    /// One line of a sent transfer, with weights, cost and optional pack details.
    /// </summary>
    [DataContract]
    public class TransferSentItemInformation
    {
        /// <summary>
        /// A new line gets its own Id, but every link to a header, parent, pack or margin unit
        /// starts empty or null until the caller fills it.
        /// </summary>
        public TransferSentItemInformation()
        {
            Id = Guid.NewGuid();
            // Must be set to the owning header's Id before the line is saved or sent alone.
            TransferSentHeadId = Guid.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            UnitOfMeasure = string.Empty;
            ScaleUnitOfMeasureId = null;
            ScaleUnitOfMeasure = string.Empty;
            // ParentId, PackNumber and PackTypeUdlvId are not set here, so they start as
            // Guid.Empty and null.
            DateCreated = DateHelper.Now();
            Description = string.Empty;
            // Cost, MarginCost and the weights all start at zero, so a line with no values entered
            // carries no cost.
            Cost = 0m;
            GrossWeight = 0m;
            TareWeight = 0m;
            NetWeight = 0m;
            ItemStatus = 0;
            // Margin cost starts at zero and UseMarginCost false, so Cost is the value in effect
            // until a margin is switched on.
            MarginCost = 0m;
            MarginUnitOfMeasureId = Guid.Empty;
            // The expected values are kept apart from NetWeight, so a line can hold a planned
            // weight and pack count next to the measured one.
            ExpectedNetWeight = 0m;
            ExpectedNumberOfPacks = 0;
            UseMarginCost = false;
            // InternalPackNumber is a string kept apart from the nullable numeric PackNumber; the
            // two are not derived from each other here.
            InternalPackNumber = string.Empty;
            // False until a received line is linked to this sent line.
            HasAssociatedReceivedItem = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TransferSentHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ScaleUnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Cost { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public int ItemStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnitOfMeasure { get; set; }

        /// <summary>
        /// Not set in the constructor, so it starts as Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        /// <summary>
        /// Null here means no pack number, which differs from pack number zero.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long? PackNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal MarginCost { get; set; }

        /// <summary>
        /// Null until a pack type is chosen for the line.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? PackTypeUdlvId { get; set; }

        // Helper Properties
        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        [DataMember(IsRequired = true)]
        public string InternalPackNumber { get; set; }

        /// <summary>
        /// A helper value sent with the line so a client can see the link without looking up
        /// received lines.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasAssociatedReceivedItem { get; set; }

        /// <summary>
        /// Starts as Guid.Empty, the same as the other unset unit ids.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid MarginUnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExpectedNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public int ExpectedNumberOfPacks { get; set; }

        /// <summary>
        /// Choosing between Cost and MarginCost by this flag is left to the code that reads the
        /// line; nothing here switches between them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool UseMarginCost { get; set; }
    }
    #endregion
}
