/*
 * Declares data contracts that carry back-office dispatch records between service and client:
 * trips, the tasks and work orders under a trip, routes with per-state mileage and step-by-step
 * directions, and trucks in full and list form. Every property is a DataMember marked IsRequired,
 * so DataContractSerializer rejects an incoming message that omits any member, though a present
 * member may still hold null. The classes link to each other by Guid keys such as DispatchTripId,
 * WorkOrderId and RouteId, and a trip also nests its tasks and work orders as lists. Each
 * constructor gives a new instance a fresh Id and neutral defaults; DataContractSerializer does
 * not run constructors when it deserializes, so those defaults apply only to objects built in
 * code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Carries one task of a dispatch trip and points to both its trip and its work order by Guid
    /// and by Int64 number, so a client can show TripNumber and WorkOrderNumber without fetching
    /// either parent. FromLocation and ToLocation hold display text beside the FromLocationId and
    /// ToLocationId keys, and nothing here keeps the text and the keys in step.
    /// </summary>
    [DataContract]
    public class MobileDispatchTaskInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid DispatchTripId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TaskTypeId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid DispatchTaskFunctionId { get; set; }
        /// <summary>
        /// Sequence is a plain int that starts at 0; no code here sorts tasks by it or checks that
        /// two tasks of one trip differ.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        [DataMember(IsRequired = true)]
        public Guid FromLocationId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ToLocationId { get; set; }
        [DataMember(IsRequired = true)]
        public string FromLocation { get; set; }
        [DataMember(IsRequired = true)]
        public string ToLocation { get; set; }
        /// <summary>
        /// TaskStatus and TaskType are raw ints, so the contract accepts any integer and gives the
        /// values no meaning; TaskType is separate from the TaskTypeId Guid and nothing here
        /// relates the two.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TaskStatus { get; set; }
        [DataMember(IsRequired = true)]
        public int TaskType { get; set; }
        [DataMember(IsRequired = true)]
        public string Notes { get; set; }
        [DataMember(IsRequired = true)]
        public Int64 WorkOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public Int64 TripNumber { get; set; }
        /// <summary>
        /// The constructor sets this to an empty list, so code that builds a task can add links at
        /// once; a deserialized task gets whatever list the message carried.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<MobileDispatchTaskContainerXLinkInformation> ContainerXLinks { get; set; }
        /// <summary>
        /// IsUpdateRequired, MobileUpdateType, Customer and UserId are not assigned in the
        /// constructor, so a task built in code starts with false, 0, null and Guid.Empty; Customer
        /// is null, not an empty string like the other text members.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsUpdateRequired { get; set; }
        [DataMember(IsRequired = true)]
        public int MobileUpdateType { get; set; }
        [DataMember(IsRequired = true)]
        public string Customer { get; set; }
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        /// <summary>
        /// Both mileages are ints that default to 0, and nothing here compares them, so callers
        /// cannot assume EndingMileage is at least StartingMileage.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int StartingMileage { get; set; }

        [DataMember(IsRequired = true)]
        public int EndingMileage { get; set; }

        [DataMember(IsRequired = true)]
        public int StartingState { get; set; }

        [DataMember(IsRequired = true)]
        public int EndingState { get; set; }


        public MobileDispatchTaskInformation()
        {
            // A new Guid per instance means tasks built in code never share an Id by default; to
            // describe an existing task the caller overwrites Id after construction.
            Id = Guid.NewGuid();
            DispatchTripId = Guid.Empty;
            TripNumber = 0;
            WorkOrderId = Guid.Empty;
            WorkOrderNumber = 0;
            DispatchTaskFunctionId = Guid.Empty;
            TaskType = 0;
            TaskTypeId = Guid.Empty;
            TaskStatus = 0;
            Sequence = 0;
            FromLocationId = Guid.Empty;
            ToLocationId = Guid.Empty;
            FromLocation = string.Empty;
            ToLocation = string.Empty;
            Notes = string.Empty;
            ContainerXLinks = new List<MobileDispatchTaskContainerXLinkInformation>();
            StartingMileage = 0;
            EndingMileage = 0;
            StartingState = 0;
            EndingState = 0;

        }
    }

    /// <summary>
    /// Carries one dispatch trip together with its tasks and work orders, so one message can
    /// deliver a whole trip; the trip refers to its yard, driver, truck and creator by Guid.
    /// </summary>
    [DataContract]
    public class MobileDispatchTripInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid DriverId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TruckId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }
        [DataMember(IsRequired = true)]
        public string CreatedBy { get; set; }
        /// <summary>
        /// BeginDate and EndDate are nullable and start null; because the members are required, a
        /// message must still contain them, as nil when unset.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? BeginDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }
        [DataMember(IsRequired = true)]
        public Int64 TripNumber { get; set; }
        [DataMember(IsRequired = true)]
        public int TripStatus { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsCompleted { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        /// <summary>
        /// Tasks and WorkOrders start as empty lists. Each task also has its own DispatchTripId and
        /// TripNumber, and nothing here checks that they match this trip's Id and TripNumber.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<MobileDispatchTaskInformation> Tasks { get; set; }
        [DataMember(IsRequired = true)]
        public List<MobileWorkOrderInformation> WorkOrders { get; set; }
        /// <summary>
        /// RouteId is nullable and starts null, unlike the other references here, which use
        /// Guid.Empty when unset.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? RouteId { get; set; }
        /// <summary>
        /// ToDescription is not assigned in the constructor, so it starts null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ToDescription { get; set; }

        public MobileDispatchTripInformation()
        {
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            DriverId = Guid.Empty;
            TruckId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            CreatedBy = string.Empty;
            BeginDate = null;
            EndDate = null;
            TripNumber = 0;
            TripStatus = 0;
            // DateCreated comes from DateHelper.Now() only when the object is built in code; a
            // deserialized trip keeps the value in the message.
            DateCreated = DateHelper.Now();
            IsCompleted = false;
            Sequence = 0;
            Tasks = new List<MobileDispatchTaskInformation>();
            WorkOrders = new List<MobileWorkOrderInformation>();
            RouteId = null;
        }

    }

    /// <summary>
    /// Carries one work order: its customer, creator and yard references, optional trip, container,
    /// commodity and agreement links, contact details and scheduling values.
    /// </summary>
    [DataContract]
    public class MobileWorkOrderInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }
        [DataMember(IsRequired = true)]
        public string CreatedBy { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TaskTypeFunctionId { get; set; }
        /// <summary>
        /// TripId is nullable, so a work order can exist without a trip; the trip's WorkOrders list
        /// is a separate member and nothing here keeps the two in step.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? TripId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? ContainerTypeId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? AgreementId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? DispatchContainerId { get; set; }
        [DataMember(IsRequired = true)]
        public Int64 WorkOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public int WorkOrderStatus { get; set; }
        [DataMember(IsRequired = true)]
        public string Contact { get; set; }
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime WorkOrderDate { get; set; }
        [DataMember(IsRequired = true)]
        public int SourceType { get; set; }
        [DataMember(IsRequired = true)]
        public int PriorityType { get; set; }
        [DataMember(IsRequired = true)]
        public string Notes { get; set; }
        [DataMember(IsRequired = true)]
        public string UserWorkOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public Guid OriginatingYardId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid SourceYardId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CommodityYardId { get; set; }
        /// <summary>
        /// DispatchContainer is text beside DispatchContainerId; the constructor sets both to null,
        /// so unlike Contact or Notes this string starts null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DispatchContainer { get; set; }
        /// <summary>
        /// RepeatInterval is a plain int with no stated unit and IsRecurring a separate flag; they
        /// start at 0 and false, and nothing here requires a positive interval when IsRecurring is
        /// true.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RepeatInterval { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsRecurring { get; set; }
        [DataMember(IsRequired = true)]
        public int WorkOrderType { get; set; }

        public MobileWorkOrderInformation()
        {
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            CreatedBy = string.Empty;
            TaskTypeFunctionId = Guid.Empty;
            OriginatingYardId = Guid.Empty;
            SourceYardId = Guid.Empty;
            TripId = null;
            ContainerTypeId = null;
            CommodityId = null;
            CommodityYardId = null;
            AgreementId = null;
            DispatchContainerId = null;
            DispatchContainer = null;
            WorkOrderNumber = 0;
            DateCreated = DateHelper.Now();
            WorkOrderStatus = 0;
            Contact = string.Empty;
            Phone = string.Empty;
            // WorkOrderDate and DateCreated come from two separate DateHelper.Now() calls, so the
            // two values need not be identical.
            WorkOrderDate = DateHelper.Now();
            SourceType = 0;
            PriorityType = 0;
            Notes = string.Empty;
            UserWorkOrderNumber = string.Empty;
            RepeatInterval = 0;
            IsRecurring = false;
            WorkOrderType = 0;
        }

    }


    /// <summary>
    /// Carries a yard's route: start and end locations, per-state mileage entries in States,
    /// step-by-step Directions, and the estimated duration and distance.
    /// </summary>
    [DataContract]
    public class RouteInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        /// <summary>
        /// States and Directions start empty; their items carry their own RouteId, which nothing
        /// here sets to this route's Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<RouteStateMileageInformation> States { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public string Yard { get; set; }
        [DataMember(IsRequired = true)]
        public Guid StartLocationId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid EndLocationId { get; set; }
        /// <summary>
        /// StartLocation, EndLocation, EstimatedDurationInMinutes and EstimatedDistance are not
        /// assigned in the constructor, so the two names start null and the two decimals start at
        /// 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string StartLocation { get; set; }
        [DataMember(IsRequired = true)]
        public string EndLocation { get; set; }
        [DataMember(IsRequired = true)]
        public string RouteOptions { get; set; }
        [DataMember(IsRequired = true)]
        public List<DispatchRouteDirectionInformation> Directions { get; set; }
        [DataMember(IsRequired = true)]
        public decimal EstimatedDurationInMinutes { get; set; }
        [DataMember(IsRequired = true)]
        public decimal EstimatedDistance { get; set; }
        /// <summary>
        /// EstimatedDistance carries no unit of its own, so it is read together with this string,
        /// which starts empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string EstimatedDistanceUnit { get; set; }

        public RouteInformation()
        {
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            Yard = string.Empty;
            Name = string.Empty;
            Description = string.Empty;
            DateCreated = DateHelper.Now();
            IsDisabled = false;
            States = new List<RouteStateMileageInformation>();
            Directions = new List<DispatchRouteDirectionInformation>();
            StartLocationId = Guid.Empty;
            EndLocationId = Guid.Empty;
            RouteOptions = string.Empty;
            EstimatedDistanceUnit = string.Empty;
        }

    }


    /// <summary>
    /// Carries one route's mileage within one state, tied to a route by RouteId and ordered only by
    /// whatever Sequence the caller gives; State is a raw int.
    /// </summary>
    [DataContract]
    public class RouteStateMileageInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid RouteId { get; set; }
        [DataMember(IsRequired = true)]
        public int State { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Mileage { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        /// <summary>
        /// Mileage starts at 0 and RouteId at Guid.Empty until the caller ties the entry to a
        /// route.
        /// </summary>
        public RouteStateMileageInformation()
        {
            Id = Guid.NewGuid();
            RouteId = Guid.Empty;
            State = 0;
            Mileage = 0;
            Sequence = 0;
        }

    }

    /// <summary>
    /// Carries one step of a route's directions: the maneuver, its text, its distance and its
    /// position.
    /// </summary>
    [DataContract]
    public class DispatchRouteDirectionInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid RouteId { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        [DataMember(IsRequired = true)]
        public string ManeuverType { get; set; }
        [DataMember(IsRequired = true)]
        public string Directions { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Distance { get; set; }
        [DataMember(IsRequired = true)]
        public int DistanceType { get; set; }
        /// <summary>
        /// Latitude and Longitude are decimals that default to 0, so an unset position reads as
        /// 0,0; Coordinates is a separate string that nothing here derives from them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }
        [DataMember(IsRequired = true)]
        public string Coordinates { get; set; }

        public DispatchRouteDirectionInformation()
        {
            Id = Guid.NewGuid();
            RouteId = Guid.Empty;
            Sequence = 0;
            ManeuverType = string.Empty;
            Directions = string.Empty;
            Distance = 0;
            DistanceType = 0;
            Latitude = 0;
            Longitude = 0;
            Coordinates = string.Empty;
        }

    }

    /// <summary>
    /// Carries a full truck record: type, fuel and status references, identifiers, service and
    /// inspection dates, mileage, position and specifications.
    /// </summary>
    [DataContract]
    public class TruckInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid OriginatingYardId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TruckTypeId { get; set; }
        /// <summary>
        /// FuelTypeUdlvId and TruckStatusUdlvId are nullable and start null, while TruckTypeId is a
        /// non-null Guid that starts as Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? FuelTypeUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? TruckStatusUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleIdentificationNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime InServiceDate { get; set; }
        [DataMember(IsRequired = true)]
        public string TagNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string RfidNumber { get; set; }
        /// <summary>
        /// Service dates and mileages are nullable so an unknown value stays null rather than 0;
        /// CurrentMileage is not nullable and starts at 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? LastServiceDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? NextServiceDate { get; set; }
        [DataMember(IsRequired = true)]
        public Int64? LastServiceMileage { get; set; }
        [DataMember(IsRequired = true)]
        public Int64? NextServiceMileage { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TagExpiration { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TagRenewalDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? InspectionStickerExpiration { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? InspectionStickerRenewal { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }
        [DataMember(IsRequired = true)]
        public Int64 CurrentMileage { get; set; }
        [DataMember(IsRequired = true)]
        public int? Year { get; set; }
        [DataMember(IsRequired = true)]
        public string Make { get; set; }
        [DataMember(IsRequired = true)]
        public string Model { get; set; }
        [DataMember(IsRequired = true)]
        public int? WheelBase { get; set; }
        [DataMember(IsRequired = true)]
        public int? TireSize { get; set; }

        public TruckInformation()
        {
            Id = Guid.NewGuid();
            OriginatingYardId = Guid.Empty;
            TruckTypeId = Guid.Empty;
            FuelTypeUdlvId = null;
            TruckStatusUdlvId = null;
            TruckNumber = string.Empty;
            Description = string.Empty;
            VehicleIdentificationNumber = string.Empty;
            // InServiceDate and DateCreated each default to DateHelper.Now(), from two separate
            // calls.
            InServiceDate = DateHelper.Now();
            TagNumber = string.Empty;
            RfidNumber = string.Empty;
            LastServiceDate = null;
            NextServiceDate = null;
            LastServiceMileage = null;
            NextServiceMileage = null;
            TagExpiration = null;
            TagRenewalDate = null;
            InspectionStickerExpiration = null;
            InspectionStickerRenewal = null;
            IsDisabled = false;
            DateCreated = DateHelper.Now();
            Latitude = 0;
            Longitude = 0;
            CurrentMileage = 0;
            Year = null;
            Make = string.Empty;
            Model = string.Empty;
            WheelBase = null;
            TireSize = null;
        }
    }

    /// <summary>
    /// Carries a compact truck row with display text for type, fuel and status in place of the Guid
    /// references in TruckInformation, plus the shared Id, number, description, tag, disabled flag
    /// and position.
    /// </summary>
    [DataContract]
    public class TruckListInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckType { get; set; }
        [DataMember(IsRequired = true)]
        public string FuelType { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckStatus { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        [DataMember(IsRequired = true)]
        public string TagNumber { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }

        /// <summary>
        /// A row built in code gets a fresh Id unless the caller assigns the truck's own Id.
        /// </summary>
        public TruckListInformation()
        {
            Id = Guid.NewGuid();
            TruckType = string.Empty;
            // FuelType and TruckStatus start null while the other strings start empty, so a
            // display must allow null in these two.
            FuelType = null;
            TruckStatus = null;
            TruckNumber = string.Empty;
            TagNumber = string.Empty;
            Description = string.Empty;
            IsDisabled = false;
            Latitude = 0;
            Longitude = 0;
        }
    }
}
