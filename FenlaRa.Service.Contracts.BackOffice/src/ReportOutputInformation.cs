/*
 * Data contract carrying one flat row of report output, describing a ticket line together with
 * yard, customer, employer, operator, vehicle, trailer, payment and purchased-vehicle details,
 * plus a list of name/value extras. The constructor gives every member a defined starting value,
 * so code that builds an instance can read any string without a null check. Most members are
 * marked required for the data contract serializer; the custom parameters, yard city, state and
 * zip, purchased-vehicle fields, commodity code and line number are optional. There is no
 * behaviour beyond construction and property storage.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// With no Order set on any DataMember, the data contract serializer writes members
    /// alphabetically by name rather than in declaration order, so moving properties around here
    /// does not change the wire layout, while renaming one does.
    /// </summary>
    [DataContract]
    public class ReportOutputInformation
    {
        /// <summary>
        /// These defaults apply only to instances created in code. The data contract serializer
        /// does not run constructors when it deserializes, so a received instance holds exactly
        /// what the message carried, and an optional member missing from it stays at its CLR
        /// default: null for strings and lists, 0 for the ints.
        /// </summary>
        public ReportOutputInformation()
        {
             // Nullable dates, amounts, weights, ids and flags start as null rather than a zero
             // value, so an unset value can be told apart from a real zero or false; strings start
             // empty instead.
             BirthDate = null;
             CashAmountPaid = null;
             CheckAmountPaid = null;
             City = string.Empty;
             CommodityGroup = string.Empty;
             CommodityCode = string.Empty;
             Company = string.Empty;
             Country = string.Empty;
             County = string.Empty;
             // A fresh list per instance, so a builder can call Add straight away; a deserialized
             // instance whose message omitted this optional member gets null here instead, since
             // the constructor is skipped.
             CustomParameters = new List<CustomParameter>();
             CustomerAddress1 = string.Empty;
             CustomerAddress2 = string.Empty;
             CustomerEyeColor = string.Empty;
             CustomerFirstname = string.Empty;
             CustomerFullAddress = string.Empty;
             CustomerGender = string.Empty;
             CustomerHairColor = string.Empty;
             Height = string.Empty;
             CustomerIdType = string.Empty;
             CustomerLastName = string.Empty;
             CustomerMiddleName = string.Empty;
             CustomerPhone = string.Empty;
             CustomerRace = string.Empty;
             CustomerState = string.Empty;
             Weight = string.Empty;
             CustomerZip = string.Empty;
             EmployerAddress1 = string.Empty;
             EmployerAddress2 = string.Empty;
             EmployerCity = string.Empty;
             EmployerName = string.Empty;
             EmployerPhone = string.Empty;
             EmployerState = string.Empty;
             EmployerZip = string.Empty;
             GovDescription = string.Empty;
             GovernmentMetalForm = string.Empty;
             IdMarks = string.Empty;
             IdNumber = string.Empty;
             IdState = string.Empty;
             LegalOwner = null;
             OperatorFirstName = string.Empty;
             OperatorLastName = string.Empty;
             PaymentMethod = string.Empty;
             PaidAmount = null;
             PurchasedVehicleVin = string.Empty;
             PurchasedVehicleMake = string.Empty;
             PurchasedVehicleColor = string.Empty;
             PurchasedVehicleModel = string.Empty;
             PurchasedVehicleTitleNumber = string.Empty;
             PurchasedVehicleTitleState = string.Empty;
             PurchasedVehicleIsTitleReceived = string.Empty;
             PurchasedVehicleIsTitleValidated = string.Empty;
             PurchasedVehicleBodyStyle = string.Empty;
             PurchasedVehicleYear = 0;
             ScrapSource = string.Empty;
             TareWeight = null;
             TicketDateClosed = null;
             TicketDateCreated = null;
             TicketItemLineNumber = 0;
             TicketLineDescription = string.Empty;
             TicketNumber = null;
             TotalAmountPaid = null;
             TrailerMake = string.Empty;
             TrailerModel = string.Empty;
             TrailerPlate = string.Empty;
             TrailerState = string.Empty;
             TransportUdlvId = null;
             TruckGrossWeight = null;
             TruckTareWeight = null;
             UnitOfMeasure = string.Empty;
             UnitPrice = null;
             VehicleBody = string.Empty;
             VehicleColor = string.Empty;
             VehicleMake = string.Empty;
             VehicleModel = string.Empty;
             VehiclePlate = string.Empty;
             VehicleState = string.Empty;
             VehicleYear = string.Empty;
             YardAddress1 = string.Empty;
             YardAddress2 = string.Empty;
             YardName = string.Empty;
             YardPhone = string.Empty;
             YardCity = string.Empty;
             YardState = string.Empty;
             YardZip = string.Empty;
        }

        /// <summary>
        /// IsRequired = true makes the serializer reject an incoming message that lacks this
        /// element with a SerializationException; a null value still satisfies it because it is
        /// written as an element marked nil. The same holds for every member below until
        /// CustomParameters.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CommodityGroup { get; set; }

        /// <summary>
        /// A ticket with no closing date is sent as a nil element here, which still passes the
        /// required check, rather than as DateTime.MinValue.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? TicketDateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public string PaymentMethod { get; set; }

        [DataMember(IsRequired = true)]
        public string GovDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string GovernmentMetalForm { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string YardPhone { get; set; }

        [DataMember(IsRequired = true)]
        public string TrailerPlate { get; set; }

        [DataMember(IsRequired = true)]
        public string TrailerState { get; set; }

        [DataMember(IsRequired = true)]
        public string TrailerMake { get; set; }

        [DataMember(IsRequired = true)]
        public string TrailerModel { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleBody { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleColor { get; set; }

        [DataMember(IsRequired = true)]
        public string VehiclePlate { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleState { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleMake { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleModel { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleYear { get; set; }

        /// <summary>
        /// Truck weights and TareWeight are nullable decimals, whereas the customer's Height and
        /// Weight are free-form strings, so no numeric conversion or unit check is applied to those
        /// two.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? TruckTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? TruckGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerFullAddress { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? BirthDate { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public string Country { get; set; }

        [DataMember(IsRequired = true)]
        public string County { get; set; }

        [DataMember(IsRequired = true)]
        public string IdMarks { get; set; }

        [DataMember(IsRequired = true)]
        public string IdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string IdState { get; set; }

        [DataMember(IsRequired = true)]
        public string EmployerAddress1 { get; set; }

        /// <summary>
        /// CashAmountPaid, CheckAmountPaid, PaidAmount and TotalAmountPaid are carried
        /// independently; nothing in this type keeps them consistent with one another, so whoever
        /// fills the row decides their values.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? CashAmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? CheckAmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerEyeColor { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerFirstname { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerGender { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerHairColor { get; set; }

        [DataMember(IsRequired = true)]
        public string Height { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerIdType { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerLastName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerMiddleName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerPhone { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerRace { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }

        [DataMember(IsRequired = true)]
        public string Weight { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }

        [DataMember(IsRequired = true)]
        public string EmployerAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string EmployerCity { get; set; }

        [DataMember(IsRequired = true)]
        public string EmployerName { get; set; }

        [DataMember(IsRequired = true)]
        public string EmployerPhone { get; set; }

        [DataMember(IsRequired = true)]
        public string EmployerState { get; set; }

        [DataMember(IsRequired = true)]
        public string EmployerZip { get; set; }

        /// <summary>
        /// Three-state flag: null leaves ownership unset, which is also the constructor default,
        /// while true and false are explicit answers.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool? LegalOwner { get; set; }

        [DataMember(IsRequired = true)]
        public string OperatorFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string OperatorLastName { get; set; }

        [DataMember(IsRequired = true)]
        public string ScrapSource { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? TicketDateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketLineDescription { get; set; }

        /// <summary>
        /// Ticket number is a nullable long here, unlike the non-nullable long in
        /// TicketCheckInformation, so mapping between the two types needs a rule for the null case.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long? TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? TotalAmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? PaidAmount { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TransportUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// From here to the end the members are optional: an incoming message may omit them without
        /// failing, in which case they keep their CLR defaults rather than the constructor values.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<CustomParameter> CustomParameters { get; set; }

        [DataMember(IsRequired = false)]
        public string YardCity { get; set; }

        [DataMember(IsRequired = false)]
        public string YardState { get; set; }

        [DataMember(IsRequired = false)]
        public string YardZip { get; set; }

        [DataMember(IsRequired = false)]
        public string PurchasedVehicleVin { get; set; }

        [DataMember(IsRequired = false)]
        public string PurchasedVehicleMake { get; set; }

        [DataMember(IsRequired = false)]
        public string PurchasedVehicleColor { get; set; }

        [DataMember(IsRequired = false)]
        public string PurchasedVehicleModel { get; set; }

        [DataMember(IsRequired = false)]
        public string PurchasedVehicleTitleNumber { get; set; }

        [DataMember(IsRequired = false)]
        public string PurchasedVehicleTitleState { get; set; }

        /// <summary>
        /// The title received and validated indicators are strings, not booleans, so their accepted
        /// spellings are set by whoever produces and reads them; the constructor starts them empty.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string PurchasedVehicleIsTitleReceived { get; set; }

        [DataMember(IsRequired = false)]
        public string PurchasedVehicleIsTitleValidated { get; set; }

        [DataMember(IsRequired = false)]
        public string PurchasedVehicleBodyStyle { get; set; }

        /// <summary>
        /// An int, unlike the string VehicleYear, so a purchased vehicle's year cannot be sent as
        /// null; an unset year serializes as 0.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int PurchasedVehicleYear { get; set; }
        
        [DataMember(IsRequired = false)]
        public string CommodityCode { get; set; }

        /// <summary>
        /// A non-nullable Int32; because it is optional, a message that omits it deserializes to 0,
        /// the same value the constructor sets, so an unset line number cannot be told apart from a
        /// line numbered zero.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Int32 TicketItemLineNumber { get; set; }
    }
}
