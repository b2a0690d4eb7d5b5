/*
 * Holds one ticket's header: the customer, yard and user it belongs to, vehicle and trailer
 * details, truck scale weights, status and lock fields, and the items, logs, shipments and
 * transfers that hang off it. Many relations appear twice, once as a Guid key property such as
 * YardId and once as an object property such as Yard, and nothing in this class keeps the two in
 * agreement when both are set. The constructor fills each collection with an empty HashSet, so
 * code can add children to a new ticket without first checking for null. The class is partial, so
 * other declarations can add members to it.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TicketHead
    {
        /// <summary>
        /// Starts all twelve collection properties as empty HashSets, while single references such
        /// as Customer and Yard stay null until set. The setters are public, so a caller can still
        /// replace a set with null.
        /// </summary>
        public TicketHead()
        {
            this.AccountPayableLineItems = new HashSet<AccountPayableLineItem>();
            this.ApprovalListTicketHeadXLinks = new HashSet<ApprovalListTicketHeadXLink>();
            this.RuleResultByTickets = new HashSet<RuleResultByTicket>();
            this.ShipmentHeads = new HashSet<ShipmentHead>();
            this.ShipmentHeadTicketHeadXLinks = new HashSet<ShipmentHeadTicketHeadXLink>();
            // TicketHead12 and TicketHead13 are both sets of other TicketHead objects, and their
            // shared type means the compiler will not catch one used in place of the other.
            this.TicketHead12 = new HashSet<TicketHead>();
            this.TicketHead13 = new HashSet<TicketHead>();
            this.TicketHeadClosedLogs = new HashSet<TicketHeadClosedLog>();
            this.TicketHeadCurrencyConversionLogs = new HashSet<TicketHeadCurrencyConversionLog>();
            this.TicketItems = new HashSet<TicketItem>();
            this.TicketItemLogs = new HashSet<TicketItemLog>();
            this.TransferSentHeads = new HashSet<TransferSentHead>();
        }
    
        /// <summary>
        /// Key of the ticket; TicketItem, TicketItemLog, TicketHeadClosedLog and
        /// TicketHeadCurrencyConversionLog each carry a TicketHeadId property and a TicketHead
        /// reference.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid UserId { get; set; }
        /// <summary>
        /// The Guid keys above are non-nullable and so always hold a value; the nullable keys from
        /// here through HomeMenuId can be null, which leaves that relation unset.
        /// </summary>
        public Nullable<System.Guid> PayToId { get; set; }
        public Nullable<System.Guid> CarrierId { get; set; }
        public Nullable<System.Guid> VehicleMakeId { get; set; }
        public Nullable<System.Guid> VehicleModelId { get; set; }
        public Nullable<System.Guid> VehicleColorId { get; set; }
        public Nullable<System.Guid> VehicleBodyId { get; set; }
        public Nullable<System.Guid> TrailerMakeId { get; set; }
        public Nullable<System.Guid> TrailerModelId { get; set; }
        public Nullable<System.Guid> TrailerBodyId { get; set; }
        public Nullable<System.Guid> TruckScaleUsedId { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        /// <summary>
        /// TicketLockedBy, TicketLockedOn and TicketLockedWorkstation together describe a lock, and
        /// nothing here keeps them in step, so set or clear all three at once.
        /// </summary>
        public Nullable<System.Guid> TicketLockedBy { get; set; }
        public Nullable<System.Guid> HomeMenuId { get; set; }
        public long TicketNumber { get; set; }
        /// <summary>
        /// Plain int with no range check in this class, so any int value is accepted.
        /// </summary>
        public int TicketStatus { get; set; }
        public string CameraName { get; set; }
        public string Description { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IdState { get; set; }
        public string IdNumber { get; set; }
        public decimal FreightCost { get; set; }
        public string Source { get; set; }
        public Nullable<System.Guid> TransportUdlvId { get; set; }
        /// <summary>
        /// The vehicle and trailer text fields sit beside the VehicleMakeId and VehicleModelId
        /// style keys, and the class does not keep the text matched to the keys.
        /// </summary>
        public string VehicleColor { get; set; }
        /// <summary>
        /// VehicleYear is a string, so nothing here checks that it holds a number.
        /// </summary>
        public string VehicleYear { get; set; }
        public string VehicleMake { get; set; }
        public string VehicleModel { get; set; }
        public string VehicleBody { get; set; }
        public string VehiclePlate { get; set; }
        public string VehicleState { get; set; }
        public string TrailerModel { get; set; }
        public string TrailerBody { get; set; }
        public string TrailerPlate { get; set; }
        public string TrailerMake { get; set; }
        public string TrailerState { get; set; }
        public int Passengers { get; set; }
        public int NumberOfCars { get; set; }
        public int Tires { get; set; }
        public string Container { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string Contract { get; set; }
        public bool LegalOwner { get; set; }
        public bool PrintPrices { get; set; }
        /// <summary>
        /// A byte holds 0 to 255, and nothing in this class limits it any further.
        /// </summary>
        public byte UsePercent { get; set; }
        /// <summary>
        /// The header stores gross and tare weights but no net weight. Under the usual weighing
        /// rule, a gross of 32,000 and a tare of 14,500 give a net of 17,500.
        /// </summary>
        public decimal TruckGrossWeight { get; set; }
        public decimal TruckTareWeight { get; set; }
        public string TruckScaleUsed { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateClosed { get; set; }
        /// <summary>
        /// The manual weights are nullable, so a null value is kept apart from a weight of 0.
        /// </summary>
        public Nullable<decimal> GrossWeightManual { get; set; }
        public Nullable<decimal> TareWeightManual { get; set; }
        public Nullable<System.DateTime> VoidedDate { get; set; }
        public Nullable<System.DateTime> TicketLockedOn { get; set; }
        public string TicketLockedWorkstation { get; set; }
        /// <summary>
        /// Scale readings are separate fields from TruckGrossWeight and TruckTareWeight, and
        /// setting one pair leaves the other unchanged.
        /// </summary>
        public decimal TruckScaleGrossWeight { get; set; }
        public decimal TruckScaleTareWeight { get; set; }
        public Nullable<System.Guid> RelatedTicketHeadId { get; set; }
        public Nullable<System.Guid> RelatedWorkOrderId { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
        public bool IsTruckPercent { get; set; }
        public string JobNumber { get; set; }
        public string BolNumber { get; set; }
        public string CustomerReferanceNumber { get; set; }
        public Nullable<System.DateTime> CustomerShipDate { get; set; }
        public Nullable<System.Guid> RelatedPurchaseOrderId { get; set; }
        public Nullable<System.Guid> AdvanceTicketHeadId { get; set; }
        public Nullable<System.Guid> CustomerAddressId { get; set; }
        public Nullable<System.Guid> FreightRateId { get; set; }
        public Nullable<System.Guid> FreightDeductionCommodityId { get; set; }
    
        /// <summary>
        /// A null single reference below only means no object is attached, so check the matching
        /// key property before treating the relation as absent.
        /// </summary>
        public virtual ICollection<AccountPayableLineItem> AccountPayableLineItems { get; set; }
        public virtual ICollection<ApprovalListTicketHeadXLink> ApprovalListTicketHeadXLinks { get; set; }
        public virtual Currency Currency { get; set; }
        /// <summary>
        /// Customer, Customer1 and Customer2 share one type, as do User, User1 and User2, so a
        /// mix-up between them compiles without error.
        /// </summary>
        public virtual Customer Customer { get; set; }
        public virtual Customer Customer1 { get; set; }
        public virtual Customer Customer2 { get; set; }
        public virtual CustomerAddress CustomerAddress { get; set; }
        public virtual DispatchWorkOrder DispatchWorkOrder { get; set; }
        public virtual LocalComputerScale LocalComputerScale { get; set; }
        public virtual Menu Menu { get; set; }
        public virtual PurchaseOrderHead PurchaseOrderHead { get; set; }
        public virtual ICollection<RuleResultByTicket> RuleResultByTickets { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads { get; set; }
        public virtual ICollection<ShipmentHeadTicketHeadXLink> ShipmentHeadTicketHeadXLinks { get; set; }
        /// <summary>
        /// These single TicketHead references point at other tickets, so walking them repeatedly
        /// can revisit a ticket and traversal code should track the Ids it has seen.
        /// </summary>
        public virtual TicketHead TicketHead1 { get; set; }
        public virtual TicketHead TicketHead2 { get; set; }
        public virtual TicketHead TicketHead11 { get; set; }
        public virtual TicketHead TicketHead3 { get; set; }
        public virtual ICollection<TicketHead> TicketHead12 { get; set; }
        public virtual TicketHead TicketHead4 { get; set; }
        public virtual ICollection<TicketHead> TicketHead13 { get; set; }
        public virtual TicketHead TicketHead5 { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual User User2 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue1 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue2 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue3 { get; set; }
        public virtual VehicleMake VehicleMake1 { get; set; }
        public virtual VehicleMake VehicleMake2 { get; set; }
        public virtual VehicleModel VehicleModel1 { get; set; }
        public virtual VehicleModel VehicleModel2 { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<TicketHeadClosedLog> TicketHeadClosedLogs { get; set; }
        public virtual ICollection<TicketHeadCurrencyConversionLog> TicketHeadCurrencyConversionLogs { get; set; }
        /// <summary>
        /// Each TicketItem also has a TicketHeadId and a TicketHead back-reference that should name
        /// this ticket when the item is added here.
        /// </summary>
        public virtual ICollection<TicketItem> TicketItems { get; set; }
        public virtual ICollection<TicketItemLog> TicketItemLogs { get; set; }
        public virtual ICollection<TransferSentHead> TransferSentHeads { get; set; }
        /// <summary>
        /// Pairs by name with FreightRateId above, but the class does not sync the two.
        /// </summary>
        public virtual FreightRate FreightRate { get; set; }
    }
}
