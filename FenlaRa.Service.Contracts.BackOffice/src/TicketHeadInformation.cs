/*
 * Carries the header of one ticket as a data contract: links to the customer, user, pay-to party,
 * carrier and related records, receipt and ticket numbers, status, creation time, vehicle and
 * trailer details, freight cost, counts, notes, flags, and truck and scale weights. The
 * constructor gives a new ticket a fresh Id, Open status, a creation time from DateHelper.Now(),
 * zero numbers and weights, false flags, empty strings, Guid.Empty links, and null for every
 * nullable id. As with the other contracts, these values apply only to objects built with new, not
 * to those DataContractSerializer reads back.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TicketHeadInformation
    {
        public TicketHeadInformation()
        {
            // A fresh Guid per construction gives each new header its own Id.
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            UserId = Guid.Empty;
            PayToId = Guid.Empty;
            CarrierId = Guid.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Description = string.Empty;
            ReceiptNumber = string.Empty;
            // TicketNumber starts at 0, and nothing here assigns another value. It is a long,
            // while TicketHeadReportInformation holds its TicketNumber as an int.
            TicketNumber = 0;
            // Every new ticket starts Open. No other TicketHeaderStatus value is set anywhere in
            // this class.
            TicketHeaderStatus = TicketHeaderStatus.Open;
            CameraName = string.Empty;
            // DateCreated is a non-nullable DateTime stamped here, so every new instance has a
            // creation time taken from DateHelper.Now().
            DateCreated = DateHelper.Now();
            IdNumber = string.Empty;
            // Freightcost is a decimal, so amounts keep exact base-10 fractions. For example,
            // 12.35 stays 12.35 rather than becoming a nearby binary value.
            Freightcost = 0;
            Source = string.Empty;
            TransportUdlvId = null;
            VehicleMake = string.Empty;
            VehicleColor = string.Empty;
            VehicleBody = string.Empty;
            VehiclePlate = string.Empty;
            VehicleState = string.Empty;
            VehicleModel = string.Empty;
            VehicleYear = string.Empty;
            TrailerModel = string.Empty;
            TrailerBody = string.Empty;
            TrailerPlate = string.Empty;
            TrailerState = string.Empty;
            // Passengers, NumberOfCars and Tires are ints starting at 0, and nothing here checks
            // them for negative values.
            Passengers = 0;
            NumberOfCars = 0;
            Tires = 0;
            Container = string.Empty;
            PurchaseOrderNumber = string.Empty;
            Contract = string.Empty;
            // LegalOwner, PrintPrices and UserPercent all start false.
            LegalOwner = false;
            PrintPrices = false;
            CustomerNotes = string.Empty;
            PayToNotes = string.Empty;
            CarrierNotes = string.Empty;
            UserPercent = false;
            // The truck weights and the scale weights form two separate tare and gross pairs, all
            // decimals starting at 0. Nothing here derives one pair from the other or computes a
            // net weight.
            TruckTareWeight = 0;
            TruckGrossweight = 0;
            // TruckScaleUsed starts as empty text. Its TruckScaleUsedId is not assigned here and
            // keeps the Guid default.
            TruckScaleUsed = string.Empty;
            HomeMenuId = null;
            TruckScaleGrossWeight = 0;
            TruckScaleTareWeight = 0;
            // All four related links, to a ticket head, shipment, work order and purchase order,
            // start null on a new ticket.
            RelatedTicketHeadId = null;
            ShipmentHeadId = null;
            RelatedWorkOrderId = null;
            RelatedPurchaseOrderId = null;
        }
        [DataMember(IsRequired = true)]
        public Guid? RelatedPurchaseOrderId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? RelatedWorkOrderId { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid? RelatedTicketHeadId { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid? ShipmentHeadId { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public TicketHeaderStatus TicketHeaderStatus { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CarrierId { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public string IdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Freightcost { get; set; }

        [DataMember(IsRequired = true)]
        public string Source { get; set; }

        /// <summary>
        /// TransportUdlvId is nullable and starts null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? TransportUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleColor { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleYear { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleMake { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleModel { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleBody { get; set; }

        [DataMember(IsRequired = true)]
        public string VehiclePlate { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleState { get; set; }

        [DataMember(IsRequired = true)]
        public string TrailerModel { get; set; }

        [DataMember(IsRequired = true)]
        public string TrailerBody { get; set; }

        [DataMember(IsRequired = true)]
        public string TrailerPlate { get; set; }

        [DataMember(IsRequired = true)]
        public string TrailerState { get; set; }

        [DataMember(IsRequired = true)]
        public int Passengers { get; set; }

        [DataMember(IsRequired = true)]
        public int NumberOfCars { get; set; }

        [DataMember(IsRequired = true)]
        public int Tires { get; set; }

        [DataMember(IsRequired = true)]
        public string Container { get; set; }

        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Contract { get; set; }

        [DataMember(IsRequired = true)]
        public bool LegalOwner { get; set; }

        [DataMember(IsRequired = true)]
        public bool PrintPrices { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNotes { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToNotes { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierNotes { get; set; }

        [DataMember(IsRequired = true)]
        public bool UserPercent { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TruckTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TruckGrossweight { get; set; }

        [DataMember(IsRequired = true)]
        public string CameraName { get; set; }

        [DataMember(IsRequired = true)]
        public string TruckScaleUsed { get; set; }

        /// <summary>
        /// Not set by the constructor, so a new instance carries Guid.Empty here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TruckScaleUsedId { get; set; }

        /// <summary>
        /// HomeMenuId is nullable and starts null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? HomeMenuId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TruckScaleGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TruckScaleTareWeight { get; set; }
    }
}
