using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    ///   Sent an optimized list of information for a shipment not including many related entities such as departing yard and contract information.
    /// </summary>
    [DataContract]
    public class ShipmentHeadInformation
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="ShipmentHeadInformation" /> class.
        /// </summary>
        public ShipmentHeadInformation()
        {
            // A fresh Guid is assigned so a header built on the client already has a unique key
            // before any save. Code that must tell a new header from a loaded one cannot rely on
            // an empty Id.
            Id = Guid.NewGuid();
            Material = string.Empty;
            // ShipFromId is nullable, so a shipment may leave with no departing location set. Null
            // is its empty state, unlike ContractHeadId.
            ShipFromId = null;
            // Non-nullable ids start at Guid.Empty rather than null. Guid.Empty is the "not chosen
            // yet" value here, so checks for a missing contract, bill-to, ship-to, unit or creator
            // must compare against Guid.Empty.
            ContractHeadId = Guid.Empty;
            // The invoice fields stay null until the shipment is invoiced. A null InvoiceHeadId,
            // number, amount or date means no invoice, not a zero-value invoice.
            InvoiceHeadId = null;
            InvoiceNumber = null;
            InvoiceAmount = null;
            InvoiceDate = null;
            CarrierAddressId = null;
            BillToId = Guid.Empty;
            ShipToId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            CarrierId = null;
            FreightOnBoardUdlvId = null;
            BillOfLadingNameUdlvId = null;
            FreightTermsUdlvId = null;
            ShipViaUdlvId = null;
            // The pack list fields also start null, so an unprinted pack list is distinct from
            // pack list number zero.
            PackListHeadId = null;
            PackListDate = null;
            PackListNumber = null;
            CreatedByUserId = Guid.Empty;
            BookingId = null;

            ContainerId = null;
            ContainerStatus = null;
            // Zero is the default for a shipment that has not been numbered yet. Real numbers come
            // from elsewhere, so zero should not be displayed as a genuine shipment number.
            ShipmentNumber = 0;

            // Status and type are plain ints, so zero is just the default integer value. Its
            // meaning is decided by whatever code reads it, not by this contract.
            ShipmentStatus = 0;
            // DateCreated is stamped through DateHelper.Now() when the object is built, so a
            // deserialized or reused instance keeps whatever date it arrives with. The constructor
            // value only sticks if nothing overwrites it.
            DateCreated = DateHelper.Now();
            DateShipped = null;
            DateDelivered = null;
            ManifestDate = null;
            // Scale weights and entered weights are kept as two separate sets. Nothing here
            // computes net from gross minus tare: with gross 40000 and tare 15000, NetWeight stays
            // 0 until something sets it to 25000.
            ScaleGrossWeight = decimal.Zero;
            ScaleTareWeight = decimal.Zero;
            ScaleNetWeight = decimal.Zero;
            GrossWeight = decimal.Zero;
            TareWeight = decimal.Zero;
            NetWeight = decimal.Zero;
            MillTicket = string.Empty;

            // The mill net weight is held apart from both the scale and the entered weights, so
            // all three can differ on one shipment.
            MillNetWeight = decimal.Zero;

            // The text fields start as empty strings rather than null, so list screens and
            // bindings can read them without null checks. ShipmentLockedWorkstation is an
            // exception and starts null.
            UnitOfMeasure = string.Empty;
            OrderNumber = string.Empty;
            DeliveryVehicleIdNumber = string.Empty;
            DriverName = string.Empty;
            // BookingNumber is free text and can hold a number that matches no BookingId. The two
            // are not kept in step by this class.
            BookingNumber = string.Empty;
            SealNumber = string.Empty;
            ContainerNumber = string.Empty;
            Description = string.Empty;

            // The items list starts empty but not null, so callers can add items straight away. A
            // payload that explicitly sends null would still replace it.
            ShipmentItems = new List<ShipmentItemInformation>();

            // The void fields are null unless the shipment has been voided. A non-null VoidDate is
            // the sign of a voided shipment; VoidReason is a full object, not an id.
            VoidDate = null;
            VoidedByUserId = null;
            VoidReason = null;

            // YardId starts as Guid.Empty, and it is required on the wire. A header sent without a
            // yard set would carry the empty Guid rather than fail serialization.
            YardId = Guid.Empty;
            ShipmentType = 0;

            TicketHeadId = null;

            // The three lock fields start null, meaning unlocked. Date, workstation and user are
            // set together when a lock is taken, and should be cleared together.
            ShipmentLockedOn = null;
            ShipmentLockedWorkstation = null;
            ShipmentLockedByUserId = null;

            // Both picture flags start false, so a new shipment counts as not yet sent in either
            // case.
            JpeggerPicturesSent = false;

            // InternalShipmentNumber is a string kept separate from the numeric ShipmentNumber, so
            // the two can differ in form.
            InternalShipmentNumber = string.Empty;

            JpeggerFetchSent = false;

            InternalInvoiceNumber = string.Empty;
            // FreightCost defaults to zero, so a shipment with no freight recorded reads as zero
            // cost rather than unknown.
            FreightCost = decimal.Zero;

            // A null RelatedWorkOrderId means no work order is linked. Its number starts as an
            // empty string, so code checking for a link should test the id.
            RelatedWorkOrderId = null;
            RelatedWorkOrderNumber = string.Empty;
        }

        /// <summary>
        ///   Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        ///   Gets or sets the location departing shipment id.
        /// </summary>
        /// <value>The location departing shipment id.</value>
        [DataMember(IsRequired = true)]
        public Guid? ShipFromId { get; set; }

        /// <summary>
        ///   Gets or sets the contract head id.
        /// </summary>
        /// <value>The contract head id.</value>
        [DataMember(IsRequired = true)]
        public Guid ContractHeadId { get; set; }

        /// <summary>
        ///   Gets or sets the invoice head id.
        /// </summary>
        /// <value>The invoice head id.</value>
        [DataMember(IsRequired = true)]
        public Guid? InvoiceHeadId { get; set; }

        /// <summary>
        ///   Gets or sets the invoice number.
        /// </summary>
        /// <value>The invoice number.</value>
        [DataMember(IsRequired = true)]
        public long? InvoiceNumber { get; set; }

        /// <summary>
        ///   Gets or sets the invoice amount.
        /// </summary>
        /// <value>The invoice amount.</value>
        [DataMember(IsRequired = true)]
        public decimal? InvoiceAmount { get; set; }

        /// <summary>
        ///   Gets or sets the invoice date.
        /// </summary>
        /// <value>The invoice date.</value>
        [DataMember(IsRequired = true)]
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        ///   Gets or sets the bill customer id to location id.
        /// </summary>
        /// <value>The bill customer id to location id.</value>
        [DataMember(IsRequired = true)]
        public Guid BillToId { get; set; }

        /// <summary>
        ///   Gets or sets the ship to id.
        /// </summary>
        /// <value>The ship to id.</value>
        [DataMember(IsRequired = true)]
        public Guid ShipToId { get; set; }

        /// <summary>
        ///   Gets or sets the unit of measure id.
        /// </summary>
        /// <value>The unit of measure id.</value>
        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        /// <summary>
        ///   Gets or sets the carrier id.
        /// </summary>
        /// <value>The carrier id.</value>
        [DataMember(IsRequired = true)]
        public Guid? CarrierId { get; set; }

        /// <summary>
        ///   Gets or sets the free on board udlv id.
        /// </summary>
        /// <value>The free on board udlv id.</value>
        [DataMember(IsRequired = true)]
        public Guid? FreightOnBoardUdlvId { get; set; }

        /// <summary>
        ///   Gets or sets the bill of lading name udlv id.
        /// </summary>
        /// <value>The bill of lading name udlv id.</value>
        [DataMember(IsRequired = true)]
        public Guid? BillOfLadingNameUdlvId { get; set; }

        /// <summary>
        ///   Gets or sets the freight terms udlv id.
        /// </summary>
        /// <value>The freight terms udlv id.</value>
        [DataMember(IsRequired = true)]
        public Guid? FreightTermsUdlvId { get; set; }

        /// <summary>
        ///   Gets or sets the ship via udlv id.
        /// </summary>
        /// <value>The ship via udlv id.</value>
        [DataMember(IsRequired = true)]
        public Guid? ShipViaUdlvId { get; set; }

        /// <summary>
        ///   Gets or sets the pack list head id.
        /// </summary>
        /// <value>The pack list head id.</value>
        [DataMember(IsRequired = true)]
        public Guid? PackListHeadId { get; set; }

        /// <summary>
        ///   Gets or sets the pack list number.
        /// </summary>
        /// <value>The pack list number.</value>
        [DataMember(IsRequired = true)]
        public long? PackListNumber { get; set; }

        /// <summary>
        ///   Gets or sets the pack list date.
        /// </summary>
        /// <value>The pack list date.</value>
        [DataMember(IsRequired = true)]
        public DateTime? PackListDate { get; set; }

        /// <summary>
        ///   Gets or sets the created by user id.
        /// </summary>
        /// <value>The created by user id.</value>
        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }

        /// <summary>
        ///   Gets or sets the shipment number.
        /// </summary>
        /// <value>The shipment number.</value>
        [DataMember(IsRequired = true)]
        public long ShipmentNumber { get; set; }

        /// <summary>
        ///   Gets or sets the shipment status.
        /// </summary>
        /// <value>The shipment status.</value>
        [DataMember(IsRequired = true)]
        public int ShipmentStatus { get; set; }

        /// <summary>
        ///   Gets or sets the date created.
        /// </summary>
        /// <value>The date created.</value>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        ///   Gets or sets the manifest date.
        /// </summary>
        /// <value>The manifest date.</value>
        [DataMember(IsRequired = true)]
        public DateTime? ManifestDate { get; set; }

        /// <summary>
        ///   Gets or sets the date shipped.
        /// </summary>
        /// <value>The date shipped.</value>
        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }

        /// <summary>
        ///   Gets or sets the date delivered.
        /// </summary>
        /// <value>The date delivered.</value>
        [DataMember(IsRequired = true)]
        public DateTime? DateDelivered { get; set; }

        /// <summary>
        ///   Gets or sets the scale gross weight.
        /// </summary>
        /// <value>The scale gross weight.</value>
        [DataMember(IsRequired = true)]
        public decimal ScaleGrossWeight { get; set; }

        /// <summary>
        ///   Gets or sets the scale tare weight.
        /// </summary>
        /// <value>The scale tare weight.</value>
        [DataMember(IsRequired = true)]
        public decimal ScaleTareWeight { get; set; }

        /// <summary>
        ///   Gets or sets the scale net weight.
        /// </summary>
        /// <value>The scale net weight.</value>
        [DataMember(IsRequired = true)]
        public decimal ScaleNetWeight { get; set; }

        /// <summary>
        ///   Gets or sets the gross weight.
        /// </summary>
        /// <value>The gross weight.</value>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        ///   Gets or sets the tare weight.
        /// </summary>
        /// <value>The tare weight.</value>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        ///   Gets or sets the net weight.
        /// </summary>
        /// <value>The net weight.</value>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        ///   Gets or sets the mill net weight.
        /// </summary>
        /// <value>The mill net weight.</value>
        [DataMember(IsRequired = true)]
        public decimal MillNetWeight { get; set; }

        /// <summary>
        ///   Gets or sets the unit of measure (text value).
        /// </summary>
        /// <value>The unit of measure.</value>
        /// <remarks>This value is used to save newly created materials.</remarks>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        ///   Gets or sets the order number.
        /// </summary>
        /// <value>The order number.</value>
        [DataMember(IsRequired = true)]
        public string OrderNumber { get; set; }

        /// <summary>
        ///   Gets or sets the delivery vehicle id number.
        /// </summary>
        /// <value>The delivery vehicle id number.</value>
        [DataMember(IsRequired = true)]
        public string DeliveryVehicleIdNumber { get; set; }

        /// <summary>
        ///   Gets or sets the name of the driver.
        /// </summary>
        /// <value>The name of the driver.</value>
        [DataMember(IsRequired = true)]
        public string DriverName { get; set; }

        /// <summary>
        ///   Gets or sets Booking Number... this is in case we get a number that is not in the system.
        /// </summary>
        /// <value>The booking number.</value>
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        /// <summary>
        ///   Gets or sets the seal number.
        /// </summary>
        /// <value>The seal number.</value>
        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }

        /// <summary>
        ///   Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        ///   Gets or sets the shipment items.
        /// </summary>
        /// <value>The shipment items.</value>
        [DataMember(IsRequired = true)]
        public List<ShipmentItemInformation> ShipmentItems { get; set; }

        /// <summary>
        ///   Gets or sets the mill ticket.
        /// </summary>
        /// <value>The mill ticket.</value>
        [DataMember(IsRequired = true)]
        public string MillTicket { get; set; }

        /// <summary>
        ///   Gets or sets the date of when the shipment was deleted.
        /// </summary>
        /// <value>The date of when the item was deleted.</value>
        [DataMember(IsRequired = true)]
        public DateTime? VoidDate { get; set; }

        /// <summary>
        ///   Gets or sets the id of the person that deleted the shipment item.
        /// </summary>
        /// <value>The id of the person that deleted the shipment item.</value>
        [DataMember(IsRequired = true)]
        public Guid? VoidedByUserId { get; set; }

        /// <summary>
        ///   Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        #region Ship-to order number and contact

        /// <summary>
        ///   Gets or sets the ship to location order number.
        /// </summary>
        /// <value>The ship to location order number.</value>
        [DataMember(IsRequired = true)]
        public string ShipToOrderNumber { get; set; }
        /// <summary>
        ///   Gets or sets the ship to location emergency contact.
        /// </summary>
        /// <value>The ship to emergency contact.</value>
        [DataMember(IsRequired = true)]
        public string ShipToContact { get; set; }

        #endregion

        #region Material

        /// <summary>
        ///   Gets or sets the Material type
        /// </summary>
        /// <value>The material.</value>
        [DataMember(IsRequired = true)]
        public string Material { get; set; }


        #endregion

        /// <summary>
        ///   Gets or sets the type of the shipment.
        /// </summary>
        /// <value>The type of the shipment.</value>
        [DataMember(IsRequired = true)]
        public int ShipmentType { get; set; }

        /// <summary>
        ///   Gets or sets the ticket head id.
        /// </summary>
        /// <value>The ticket head id.</value>
        [DataMember(IsRequired = true)]
        public Guid? TicketHeadId { get; set; }

        /// <summary>
        ///   Gets or sets the booking id.
        /// </summary>
        /// <value>The booking id.</value>
        [DataMember(IsRequired = true)]
        public Guid? BookingId { get; set; }

        /// <summary>
        ///   Gets or sets the id of the person that locked the shipment item (used for offline purposes).
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ShipmentLockedByUserId { get; set; }

        /// <summary>
        ///   Gets or sets the date that the shipment item was locked.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? ShipmentLockedOn { get; set; }

        /// <summary>
        ///   Gets or sets the shipment locked workstation (used for offline purposes).
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ShipmentLockedWorkstation { get; set; }

        /// <summary>
        ///   Gets or sets the Carrier Location Id.
        /// </summary>
        /// <value>The carrier location Id.</value>
        [DataMember(IsRequired = true)]
        public Guid? CarrierAddressId { get; set; }

        /// <summary>
        ///   Gets or sets the Ship To Location Id.
        /// </summary>
        /// <value>The Ship To Location Id.</value>
        [DataMember(IsRequired = true)]
        public Guid? ShipToAddressId { get; set; }

        /// <summary>
        ///   Gets or sets the container number.
        /// </summary>
        /// <value>The container number.</value>
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }

        /// <summary>
        ///   Gets or sets the container id.
        /// </summary>
        /// <value>The container id.</value>
        [DataMember(IsRequired = true)]
        public Guid? ContainerId { get; set; }

        /// <summary>
        ///   Gets or sets whether or not the pictures were sent to jepgger.
        /// </summary>
        /// <value>The jpegger pictures sent flag.</value>
        [DataMember(IsRequired = true)]
        public bool JpeggerPicturesSent { get; set; }

        /// <summary>
        ///   Gets or sets the container status.
        /// </summary>
        /// <value>The container status.</value>
        [DataMember(IsRequired = true)]
        public ContainerStatus? ContainerStatus { get; set; }

        /// <summary>
        /// Gets or sets the internal shipment number.
        /// </summary>
        /// <value>The internal shipment number.</value>
        [DataMember(IsRequired = true)]
        public string InternalShipmentNumber { get; set; }

        /// <summary>
        /// Sets or sets whether or not the images were sent to jeppger on fetch
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool JpeggerFetchSent { get; set; }
        /// <summary>
        /// InternalInvoiceNumber is free text and exists alongside the numeric InvoiceNumber. It
        /// starts empty even when no invoice exists.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InternalInvoiceNumber { get; set; }

        /// <summary>
        ///   Gets or sets the void reason.
        /// </summary>
        /// <value>The void reason.</value>
        [DataMember(IsRequired = true)]
        public VoidReasonInformation VoidReason { get; set; }

        /// <summary>
        /// Gets or sets the freight cost.
        /// </summary>
        /// <value>The freight cost.</value>
        [DataMember(IsRequired = true)]
        public decimal FreightCost { get; set; }

        /// <summary>
        /// ContractDescription and CustomerName are not set in the constructor and start null,
        /// unlike most strings in this class. Check them for null before use.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        /// <summary>
        /// Gets or sets the related work order id.  This is used to track which outbound shipment is related to a given work order.
        /// </summary>
        /// <value>The related work order id.</value>
        [DataMember(IsRequired = true)]
        public Guid? RelatedWorkOrderId { get; set; }
        /// <summary>
        /// Gets or sets the related work order number.  This is used to track which outbound shipment is related to a given work order.
        /// </summary>
        /// <value>The related work order number.</value>
        [DataMember(IsRequired = true)]
        public string RelatedWorkOrderNumber { get; set; }
    }
}
