/*
 * Defines two WCF data contracts for work orders seen against dispatch trips: a list row with
 * customer, container, commodity, status and trip fields, and a minimal Id and TripId pair. Each
 * constructor only fills in defaults. Every member is IsRequired, so DataContractSerializer
 * rejects a message that omits any of them. Deserialization does not run these constructors, so a
 * received object holds only the values from the message.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts;
using FenlaRa.Service;
using System.Collections;


namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// List row for work orders shown against trips. TripId and TripNumber are both null when the
    /// work order is not on a trip.
    /// </summary>
    [DataContract]
    public class WorkOrderTripRelatedListInformation
    {
        public WorkOrderTripRelatedListInformation()
        {
            // Id starts as Guid.Empty rather than a new Guid, so a fresh row has no identity until
            // it is filled from data.
            Id = Guid.Empty;
            Customer = String.Empty;
            CustomerId = Guid.Empty;
            CustomerAddressId = null;
            TaskType = String.Empty;
            // ContainerType, Commodity, ContainerId, ContainerDescription and
            // RelatedAgreementNumber start null, while Customer and TaskType start empty, so
            // consumers must treat null as the absent value for these members.
            ContainerType = null;
            Commodity = null;
            ContainerId = null;
            ContainerDescription = null;
            RelatedAgreementNumber = null;
            WorkOrderNumber = 0;
            UserWorkOrderNumber = string.Empty;
            // Status, priority and work order type are ints cast from their enums, so the defaults
            // Scheduled, None and NotSet travel as numbers, and renumbering those enums changes
            // what a sent row means.
            WorkOrderStatus = (int)WorkOrderStatusType.Scheduled;
            Contact = String.Empty;
            PriorityType = (int)WorkOrderPriorityTypes.None;
            // WorkOrderDate is stamped from DateHelper.Now() when the row is built, not when the
            // order is saved.
            WorkOrderDate = DateHelper.Now();
            SourceYard = String.Empty;
            TripId = null;
            TripNumber = null;
            // TaskTypes starts as an empty list. TruckTypeIds and YardId are left unset, so
            // TruckTypeIds is null until assigned.
            TaskTypes = new List<DispatchTaskTypeInformation>();
            WorkOrderType = (int)WorkOrderTypes.NotSet;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// YardId is a non-nullable Guid the constructor never sets, so it goes out as Guid.Empty
        /// unless a caller assigns it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TripId { get; set; }

        /// <summary>
        /// Declared as IEnumerable&lt;Guid&gt;, so the serializer writes whatever concrete
        /// collection is assigned; while it is still null it is sent as nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<Guid> TruckTypeIds { get; set; }

        [DataMember(IsRequired = true)]
        public long? TripNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Customer { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CustomerAddressId { get; set; }

        [DataMember(IsRequired = true)]
        public string TaskType { get; set; }

        [DataMember(IsRequired = true)]
        public string ContainerType { get; set; }

        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ContainerId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContainerDescription { get; set; }

        [DataMember(IsRequired = true)]
        public long? RelatedAgreementNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long WorkOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int WorkOrderStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string Contact { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime WorkOrderDate { get; set; }

        [DataMember(IsRequired = true)]
        public int PriorityType { get; set; }

        [DataMember(IsRequired = true)]
        public string UserWorkOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string SourceYard { get; set; }

        /// <summary>
        /// TaskTypes is a concrete List, so receivers get a List here, unlike the IEnumerable
        /// members.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<DispatchTaskTypeInformation> TaskTypes { get; set; }

        [DataMember(IsRequired = true)]
        public int WorkOrderType { get; set; }
    }
    /// <summary>
    /// Minimal pair that links a work order to its trip; a null TripId means no trip.
    /// </summary>
    [DataContract]
    public class WorkOrderTripQuickInformation
    {
        public WorkOrderTripQuickInformation()
        {
            Id = Guid.Empty;
            TripId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TripId { get; set; }

        
    }
}
