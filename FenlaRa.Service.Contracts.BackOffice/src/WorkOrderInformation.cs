/*
 * Carries one full work order as a WCF data contract, with links to customer, yard, trip,
 * container, commodity and agreement records and display text beside several of them. It also
 * holds status and type values, contact and call details, recurrence settings and lock fields.
 * Every member is marked required, so DataContractSerializer needs each one present in a received
 * message, though nullable members may arrive as nil. The constructor gives a fresh Id and default
 * values, and enum values are stored as plain ints, so the contract does not limit them to defined
 * enum members.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts;
using FenlaRa.Service;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class WorkOrderInformation
    {
        /// <summary>
        /// These defaults hold only for objects built in code, since DataContractSerializer creates
        /// deserialized instances without calling this constructor.
        /// </summary>
        public WorkOrderInformation()
        {
            // Each new instance gets a freshly generated Guid, while the non-nullable links start
            // as Guid.Empty until a caller assigns them.
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            // Optional links are nullable Guids set to null, which keeps "none chosen" apart from
            // the Guid.Empty used by the non-nullable links.
            CustomerAddressId = null;
            CreatedByUserId = Guid.Empty;
            CreatedBy = String.Empty;
            TaskTypeFunctionId = Guid.Empty;
            OriginatingYardId = Guid.Empty;
            SourceYardId = Guid.Empty;
            TripId = null;
            ContainerTypeId = null;
            CommodityId = null;
            // These descriptive strings start null, while most other strings in this class start
            // as String.Empty, so code reading them may meet either null or empty text.
            Commodity = null;
            CommodityYardId = null;
            AgreementId = null;
            Agreement = null;
            AgreementContainerType = null;
            AgreementPriority = null;
            DispatchContainerId = null;
            DispatchContainer = null;
            WorkOrderNumber = 0;
            // DateCreated and WorkOrderDate come from two separate DateHelper.Now() calls, so they
            // need not hold the identical value.
            DateCreated = DateHelper.Now();
            // Status, source, priority and order type are stored as ints: a new order starts with
            // WorkOrderStatusType.Scheduled and with the None or NotSet members of the other
            // enums.
            WorkOrderStatus = (int)WorkOrderStatusType.Scheduled;
            Contact = String.Empty;
            Phone = String.Empty;
            WorkOrderDate = DateHelper.Now();
            SourceType = (int)WorkOrderSourceTypes.None;
            PriorityType = (int)WorkOrderPriorityTypes.None;
            Notes = String.Empty;
            UserWorkOrderNumber = String.Empty;
            RepeatInterval = 0;
            IsRecurring = false;
            // All three lock members start null, and the lock time, workstation and user travel as
            // separate nullable values.
            LockedOn = null;
            LockedWorkstation = null;
            LockedByUserId = null;
            // The three call-related dates are nullable and start null, unlike DateCreated and
            // WorkOrderDate, which as DateTime always hold a value.
            DateCalled = null;
            DateRequested = null;
            DatePickedUp = null;
            Initials = String.Empty;
            Company = String.Empty;
            NameOfPersonCalling = String.Empty;
            Location = String.Empty;
            LocationId = null;
            Instructions = String.Empty;
            ReferenceNumber = String.Empty;
            WorkOrderType = (int)WorkOrderTypes.NotSet;
            
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CustomerAddressId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public string CreatedBy { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TaskTypeFunctionId { get; set; }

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

        /// <summary>
        /// The long WorkOrderNumber starts at 0 and is kept apart from UserWorkOrderNumber, which
        /// is free text.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long WorkOrderNumber { get; set; }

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
        public string Commodity { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CommodityYardId { get; set; }

        [DataMember(IsRequired = true)]
        public string Agreement { get; set; }

        [DataMember(IsRequired = true)]
        public string AgreementContainerType { get; set; }

        [DataMember(IsRequired = true)]
        public string AgreementPriority { get; set; }

        [DataMember(IsRequired = true)]
        public string DispatchContainer { get; set; }

        [DataMember(IsRequired = true)]
        public int RepeatInterval { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsRecurring{ get; set; }

        [DataMember(IsRequired = true)]
        public Guid? LockedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LockedOn { get; set; }

        [DataMember(IsRequired = true)]
        public string LockedWorkstation { get; set; }

        /// <summary>
        /// Shipment is the only member the constructor does not assign, so a new instance has it
        /// null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Shipment { get; set; }

        [DataMember(IsRequired = true)]
        public string Initials { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public string NameOfPersonCalling { get; set; }

        [DataMember(IsRequired = true)]
        public string Location { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? LocationId { get; set; }

        [DataMember(IsRequired = true)]
        public string Instructions { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateCalled { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateRequested { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DatePickedUp { get; set; }

        [DataMember(IsRequired = true)]
        public string ReferenceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int WorkOrderType { get; set; }

	}
}
