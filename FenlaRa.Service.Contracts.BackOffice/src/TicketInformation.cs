#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Every member is marked IsRequired, so DataContractSerializer rejects a message that omits
    /// any of them. This includes nullable members, which must still be present even when their
    /// value is null. CertificatesNeeded has no DataMember attribute and is never sent over the
    /// wire.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class TicketInformation
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="TicketInformation" /> class.
        /// </summary>
        public TicketInformation()
        {
            // The ticket gets its own identity at construction, so a new ticket can be referenced
            // before it is saved. DataContractSerializer does not run constructors, so a
            // deserialized instance keeps the Id that was sent, and none of the defaults below
            // apply to it.
            Id = Guid.NewGuid();
            // Guid.Empty marks these required links as not yet chosen, because a non-nullable Guid
            // cannot hold null. Code that reads them must treat Guid.Empty as "none", not as a
            // real key.
            CustomerId = Guid.Empty;
            YardId = Guid.Empty;
            UserId = Guid.Empty;
            PayToId = Guid.Empty;
            CarrierId = Guid.Empty;
            
            // The lookup ids for vehicle and trailer attributes are nullable and start as null,
            // while the matching text fields below start empty. A ticket can therefore carry a
            // free-typed make or color with no lookup id.
            VehicleMakeId = null;
            VehicleModelId = null;
            VehicleColorId = null;
            VehicleBodyId = null;
            TrailerMakeId = null;
            TrailerModelId = null;
            TrailerBodyId = null;

            // Text fields start as empty strings rather than null, so callers can concatenate or
            // trim them on a new ticket without null checks. This holds only for instances built
            // here, not deserialized ones.
            FirstName = string.Empty;
            LastName = string.Empty;
            Description = string.Empty;
            ReceiptNumber = 0;
            TicketNumber = 0;
            // A new ticket starts open. Closing sets DateClosed, which stays null until then.
            TicketStatus = TicketHeaderStatus.Open;
            // DateHelper supplies the creation time. The same assignment is repeated further down,
            // and the later one is the value that remains.
            DateCreated = DateHelper.Now();
            IdNumber = string.Empty;
            FreightCost = Decimal.Zero;
            Company = string.Empty;
            PayToCompany = string.Empty;
            PayToNumber = string.Empty;
            PayToNote = string.Empty;
            IdState = string.Empty;
            Source = string.Empty;
            // Stays null until a transport record is linked.
            TransportUdlvId = null;
            VehicleMake = string.Empty;
            VehicleColor = string.Empty;
            VehicleBody = string.Empty;
            VehiclePlate = string.Empty;
            VehicleState = string.Empty;
            VehicleModel = string.Empty;
            VehicleYear = string.Empty;
            TrailerModel = string.Empty;
            TrailerMake = string.Empty;
            TrailerBody = string.Empty;
            TrailerPlate = string.Empty;
            TrailerState = string.Empty;
            CustomerNote = string.Empty;
            CameraName = string.Empty;
            // Counts start at zero. Zero is indistinguishable from "not entered".
            Passengers = 0;
            NumberOfCars = 0;
            Tires = 0;
            CustomerNumber = string.Empty;
            CarrierNumber = string.Empty;
            CarrierCompany = string.Empty;
            Container = string.Empty;
            PurchaseOrderNumber = string.Empty;
            Contract = string.Empty;
            LegalOwner = false;
            PrintPrices = false;
            PayToNotes = string.Empty;
            CarrierNotes = string.Empty;
            // Weights are decimal and start at zero. The truck weights, the manual weights and the
            // scale readings are separate fields, and nothing here keeps them consistent with one
            // another.
            TruckGrossWeight = Decimal.Zero;
            TruckTareWeight = Decimal.Zero;
            UsePercent = false;
            DateCreated = DateHelper.Now();
            // Null means the ticket has not been closed.
            DateClosed = null;
            GrossWeightManual = Decimal.Zero;
            TareWeightManual = Decimal.Zero;
            // Null means no truck scale has been recorded. TruckScaleUsed holds the scale's name
            // alongside it.
            TruckScaleUsedId = null;
            TruckScaleUsed = string.Empty;
            TruckScaleGrossWeight = Decimal.Zero;
            TruckScaleTareWeight = Decimal.Zero;
            HomeMenuId = null;
            // All void fields start null. A non-null VoidedByUserId, VoidReason or VoidedDate is
            // what tells a voided ticket apart. Nothing in this class ties the four together.
            VoidedByUserId = null;
            VoidReason = null;
            VoidedDate = null;
            // Loyalty values start at zero for a new ticket. AwardedPoints is the amount earned on
            // this ticket, separate from the running AwardBalance.
            AwardBalance = Decimal.Zero;
            AwardLevel = 0;
            Operator = string.Empty;
            VoidedByOperator = null;
            YardName = string.Empty;
            // LineItems starts as an empty list so items can be added straight away. Approvals, by
            // contrast, starts as null, so readers must check it for null.
            LineItems = new List<LineItemInformation>();
            AwardedPoints = Decimal.Zero;
            // Links to related, advance and shipment tickets are optional and null when absent.
            RelatedTicketHeadId = null;
            AdvanceTicketHeadId = null;
            ShipmentHeadId = null;
            // The expanded related objects start null even when the matching id is set. A sender
            // has to fill them for them to appear on the wire.
            Transfer = null;
            Shipment = null;
            FreightTicket = null;
            AdvanceTicket = null;
            IsTruckPercent = false;
            JobNumber = string.Empty;
            BolNumber = string.Empty;
            CustomerReferanceNumber = string.Empty;
            CustomerShipDate = null;
            // Nullable numbers stay null until linked. Zero would not mean "absent" for these.
            WorkOrderNumber = null;
            RelatedTicketNumber = null;
            // Null rather than an empty list: unlike LineItems, callers must check this before
            // iterating.
            Approvals = null;
            RelatedWorkOrderId = null;
            // The last payment date is carried as text, not as a DateTime. It starts empty, and
            // its format is whatever the sender writes.
            CustomerLastPaymentDate = string.Empty;
            // PaymentMethod.None marks a customer with no recorded payment.
            CustomerLastPaymentMethod = PaymentMethod.None;
            // Freight rate and deduction commodity are optional and null when no freight applies.
            FreightRateId = null;
            FreightDeductionCommodityId = null;
        }
        #region SimpleProperties

        /// <summary>
        ///   Gets or sets the AwardBalance.
        /// </summary>
        /// <value>The AwardBalance.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal AwardBalance { get; set; }

        /// <summary>
        ///   Gets or sets the AwardedPoints.
        /// </summary>
        /// <value>The AwardedPoints.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal AwardedPoints { get; set; }

        /// <summary>
        ///   Gets or sets the award level.
        /// </summary>
        /// <value>The Award level.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int AwardLevel { get; set; }

        /// <summary>
        ///   Gets or sets the name of the camera.
        /// </summary>
        /// <value>The name of the camera.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CameraName { get; set; }

        /// <summary>
        ///   Gets or sets the name of the carrier.
        /// </summary>
        /// <value>The name of the carrier.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CarrierCompany { get; set; }

        /// <summary>
        ///   Gets or sets the carrier identifier.
        /// </summary>
        /// <value>The carrier identifier.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid CarrierId { get; set; }

        /// <summary>
        ///   Gets or sets the carrier notes.
        /// </summary>
        /// <value>The carrier notes.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CarrierNotes { get; set; }

        /// <summary>
        ///   Gets or sets the carrier number.
        /// </summary>
        /// <value>The carrier number.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CarrierNumber { get; set; }

        /// <summary>
        ///   Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        ///   Gets or sets the container.
        /// </summary>
        /// <value>The container.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Container { get; set; }

        /// <summary>
        ///   Gets or sets the contract.
        /// </summary>
        /// <value>The contract.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Contract { get; set; }

        /// <summary>
        ///   Gets or sets the customer identifier.
        /// </summary>
        /// <value>The customer identifier.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        ///   Gets or sets the customer note.
        /// </summary>
        /// <value>The customer note.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CustomerNote { get; set; }

        /// <summary>
        ///   Gets or sets the customer number.
        /// </summary>
        /// <value>The customer number.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        /// <summary>
        ///   Gets or sets the customer last payment date.
        /// </summary>
        /// <value>The customer last payment date.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CustomerLastPaymentDate { get; set; }

        /// <summary>
        ///   Gets or sets the last payment method.
        /// </summary>
        /// <value>The customer last payment method.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public PaymentMethod CustomerLastPaymentMethod { get; set; }

        /// <summary>
        ///   Gets or sets the date closed.
        /// </summary>
        /// <value>The date closed.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        /// <summary>
        ///   Gets or sets the date created.
        /// </summary>
        /// <value>The date created.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        ///   Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        ///   Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        /// <summary>
        ///   Gets or sets the freight cost.
        /// </summary>
        /// <value>The freight cost.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal FreightCost { get; set; }

        /// <summary>
        /// Gets or sets the freight rate id.
        /// </summary>
        /// <value>The freight rate id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? FreightRateId { get; set; }

        /// <summary>
        /// Gets or sets the freight deduction commodity id.
        /// </summary>
        /// <value>The freight deduction commodity id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? FreightDeductionCommodityId { get; set; }

        /// <summary>
        /// Gets or sets the freight ticket.
        /// </summary>
        /// <value>The freight ticket.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public RelatedTicketInformation FreightTicket { get; set; }

        /// <summary>
        /// Gets or sets the advance ticket.
        /// </summary>
        /// <value>The advance ticket.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public RelatedTicketInformation AdvanceTicket { get; set; }

        /// <summary>
        /// Gets or sets the gross weight manual.
        /// </summary>
        /// <value>The gross weight manual.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal GrossWeightManual { get; set; }

        /// <summary>
        ///   Gets or sets the HomeMenuId.
        /// </summary>
        /// <value>The HomeMenuId.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? HomeMenuId { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the id number.
        /// </summary>
        /// <value>The id number.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string IdNumber { get; set; }

        /// <summary>
        /// Gets or sets the state of the id.
        /// </summary>
        /// <value>The state of the id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string IdState { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [legal owner].
        /// </summary>
        /// <value><c>true</c> if [legal owner]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool LegalOwner { get; set; }

        /// <summary>
        /// Gets or sets the line items.
        /// </summary>
        /// <value>The line items.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public List<LineItemInformation> LineItems { get; set; }

        /// <summary>
        /// Gets or sets the number of cars.
        /// </summary>
        /// <value>The number of cars.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int NumberOfCars { get; set; }

        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        /// <value>The operator.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Operator { get; set; }

        /// <summary>
        /// Gets or sets the passengers.
        /// </summary>
        /// <value>The passengers.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int Passengers { get; set; }

        /// <summary>
        /// Gets or sets the name of the pay to company.
        /// </summary>
        /// <value>The name of the pay to company.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        /// <summary>
        /// Gets or sets the pay to identifier.
        /// </summary>
        /// <value>The pay to identifier.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        /// <summary>
        /// Gets or sets the pay to note.
        /// </summary>
        /// <value>The pay to note.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PayToNote { get; set; }

        /// <summary>
        /// Gets or sets the pay to notes.
        /// </summary>
        /// <value>The pay to notes.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PayToNotes { get; set; }

        /// <summary>
        /// Gets or sets the pay to number.
        /// </summary>
        /// <value>The pay to number.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PayToNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [print prices].
        /// </summary>
        /// <value><c>true</c> if [print prices]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool PrintPrices { get; set; }

        /// <summary>
        /// Gets or sets the purchase order number.
        /// </summary>
        /// <value>The purchase order number.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the receipt number.
        /// </summary>
        /// <value>The receipt number.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public long ReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the related ticket head id.
        /// </summary>
        /// <value>The related ticket head id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? RelatedTicketHeadId { get; set; }

        /// <summary>
        /// Gets or sets the advance ticket head id.
        /// </summary>
        /// <value>The advance ticket head id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? AdvanceTicketHeadId { get; set; }

        /// <summary>
        /// Gets or sets the related work order id.
        /// </summary>
        /// <value>The related work order id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? RelatedWorkOrderId { get; set; }

        /// <summary>
        /// Gets or sets the related purchase order id.
        /// </summary>
        /// <value>The related purchase order id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? RelatedPurchaseOrderId { get; set; }

        /// <summary>
        /// Gets or sets the shipment.
        /// </summary>
        /// <value>The shipment.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public ShipmentListInformation Shipment { get; set; }

        /// <summary>
        /// Gets or sets the shipment head id.
        /// </summary>
        /// <value>The shipment head id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? ShipmentHeadId { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the tare weight manual.
        /// </summary>
        /// <value>The tare weight manual.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal TareWeightManual { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>The ticket number.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the ticket status.
        /// </summary>
        /// <value>The ticket status.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public TicketHeaderStatus TicketStatus { get; set; }

        /// <summary>
        /// Gets or sets the tires.
        /// </summary>
        /// <value>The tires.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int Tires { get; set; }

        /// <summary>
        /// Gets or sets the trailer body.
        /// </summary>
        /// <value>The trailer body.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerBody { get; set; }

        /// <summary>
        /// Gets or sets the trailer body id.
        /// </summary>
        /// <value>The trailer body id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? TrailerBodyId { get; set; }

        /// <summary>
        /// Gets or sets the trailer make.
        /// </summary>
        /// <value>The trailer make.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerMake { get; set; }

        /// <summary>
        /// Gets or sets the trailer make id.
        /// </summary>
        /// <value>The trailer make id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? TrailerMakeId { get; set; }

        /// <summary>
        /// Gets or sets the trailer model.
        /// </summary>
        /// <value>The trailer model.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerModel { get; set; }

        /// <summary>
        /// Gets or sets the trailer model id.
        /// </summary>
        /// <value>The trailer model id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? TrailerModelId { get; set; }

        /// <summary>
        /// Gets or sets the trailer plate.
        /// </summary>
        /// <value>The trailer plate.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerPlate { get; set; }

        /// <summary>
        /// Gets or sets the trailer state.
        /// </summary>
        /// <value>The trailer state.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerState { get; set; }

        /// <summary>
        /// Gets or sets the transfer.
        /// </summary>
        /// <value>The transfer.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public TransferSentListInformation Transfer { get; set; }

        /// <summary>
        /// Gets or sets the transport UDLV id.
        /// </summary>
        /// <value>The transport UDLV id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? TransportUdlvId { get; set; }

        /// <summary>
        /// Gets or sets the truck gross weight.
        /// </summary>
        /// <value>The truck gross weight.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal TruckGrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the truck scale gross weight.
        /// </summary>
        /// <value>The truck scale gross weight.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal TruckScaleGrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the truck scale tare weight.
        /// </summary>
        /// <value>The truck scale tare weight.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal TruckScaleTareWeight { get; set; }

        /// <summary>
        /// Gets or sets the name of the truck scale used.
        /// </summary>
        /// <value>The name of the truck scale used.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TruckScaleUsed { get; set; }

        /// <summary>
        /// Gets or sets the truck scale used id.
        /// </summary>
        /// <value>The truck scale used id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? TruckScaleUsedId { get; set; }

        /// <summary>
        /// Gets or sets the truck tare weight.
        /// </summary>
        /// <value>The truck tare weight.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal TruckTareWeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use percent].
        /// </summary>
        /// <value><c>true</c> if [use percent]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool UsePercent { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets or sets the vehicle body.
        /// </summary>
        /// <value>The vehicle body.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleBody { get; set; }

        /// <summary>
        /// Gets or sets the vehicle body id.
        /// </summary>
        /// <value>The vehicle body id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? VehicleBodyId { get; set; }

        /// <summary>
        /// Gets or sets the vehicle color.
        /// </summary>
        /// <value>The vehicle color.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleColor { get; set; }

        /// <summary>
        /// Gets or sets the vehicle color id.
        /// </summary>
        /// <value>The vehicle color id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? VehicleColorId { get; set; }

        /// <summary>
        /// Gets or sets the vehicle make.
        /// </summary>
        /// <value>The vehicle make.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleMake { get; set; }

        /// <summary>
        /// Gets or sets the vehicle make id.
        /// </summary>
        /// <value>The vehicle make id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? VehicleMakeId { get; set; }

        /// <summary>
        /// Gets or sets the vehicle model.
        /// </summary>
        /// <value>The vehicle model.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleModel { get; set; }

        /// <summary>
        /// Gets or sets the vehicle model id.
        /// </summary>
        /// <value>The vehicle model id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? VehicleModelId { get; set; }

        /// <summary>
        /// Gets or sets the vehicle plate.
        /// </summary>
        /// <value>The vehicle plate.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehiclePlate { get; set; }

        /// <summary>
        /// Gets or sets the vehicle state.
        /// </summary>
        /// <value>The vehicle state.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleState { get; set; }

        /// <summary>
        /// Gets or sets the vehicle year.
        /// </summary>
        /// <value>The vehicle year.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleYear { get; set; }

        /// <summary>
        /// Gets or sets the name of the voided by operator.
        /// </summary>
        /// <value>The name of the voided by operator.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VoidedByOperator { get; set; }

        /// <summary>
        /// Gets or sets the voided by user id.
        /// </summary>
        /// <value>The voided by user id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? VoidedByUserId { get; set; }

        /// <summary>
        /// Gets or sets the voided date.
        /// </summary>
        /// <value>The voided date.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public DateTime? VoidedDate { get; set; }

        /// <summary>
        /// Gets or sets the void reason.
        /// </summary>
        /// <value>The void reason.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public VoidReasonInformation VoidReason { get; set; }

        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets the name of the yard.
        /// </summary>
        /// <value>The name of the yard.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the currency identifier.
        /// </summary>
        /// <value>The The currency identifier.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>The The currency.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is truck percent].
        /// </summary>
        /// <value><c>true</c> if [is truck percent]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool IsTruckPercent { get; set; }

        /// <summary>
        /// Gets or sets the certificates needed.
        /// </summary>
        /// <value>The certificates needed.</value>
        public List<FenlaRa.Service.Contracts.BackOffice.Information.CertificateNeededInformation> CertificatesNeeded { get; set; }

        /// <summary>
        /// Gets or sets the job number.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string JobNumber { get; set; }

        /// <summary>
        /// Gets or sets the bol number.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string BolNumber { get; set; }

        /// <summary>
        /// Gets or sets the customer referance number.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CustomerReferanceNumber { get; set; }

        /// <summary>
        /// Gets or sets the customer ship date.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public DateTime? CustomerShipDate { get; set; }

        /// <summary>
        /// Gets or sets the work order number.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public long? WorkOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the related ticket number.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public long? RelatedTicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the customer address id.
        /// </summary>
        /// <value>The customer address id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? CustomerAddressId { get; set; }
        /// <summary>
        /// Gets or sets the display of the customer's address.
        /// </summary>
        /// <value>The customer address display.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string AddressDisplay { get; set; }
        /// <summary>
        /// Gets or sets the approvals information.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public List<ApprovalListTicketInformation> Approvals { get; set; }

        #endregion SimpleProperties
    }
}
