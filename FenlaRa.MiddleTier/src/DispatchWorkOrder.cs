/*
 * Describes one dispatch work order for a customer: the task type function it runs, its
 * originating and source yards, an optional agreement, container, container type, commodity and
 * trip, and its status, dates, contact and caller details and recurrence settings. It gathers the
 * tasks, task images, ticket heads and shipment heads that refer to it. Ids and navigation
 * references are independent properties, and the two Yard references and the two User references
 * carry no names that tie them to particular ids.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class DispatchWorkOrder
    {
        /// <summary>
        /// All four collections start empty, so related rows can be attached to a new work order
        /// without a null check.
        /// </summary>
        public DispatchWorkOrder()
        {
            this.DispatchTasks = new HashSet<DispatchTask>();
            this.DispatchWorkOrderTaskImages = new HashSet<DispatchWorkOrderTaskImage>();
            this.TicketHeads = new HashSet<TicketHead>();
            this.ShipmentHeads = new HashSet<ShipmentHead>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public Nullable<System.Guid> CustomerAddressId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public System.Guid TaskTypeFunctionId { get; set; }
        public System.Guid OriginatingYardId { get; set; }
        public System.Guid SourceYardId { get; set; }
        /// <summary>
        /// AgreementId and TripId are optional; null means the work order has no agreement or is on
        /// no trip.
        /// </summary>
        public Nullable<System.Guid> AgreementId { get; set; }
        public Nullable<System.Guid> DispatchContainerId { get; set; }
        public Nullable<System.Guid> ContainerTypeId { get; set; }
        public Nullable<System.Guid> CommodityId { get; set; }
        public Nullable<System.Guid> TripId { get; set; }
        /// <summary>
        /// WorkOrderNumber is numeric and UserWorkOrderNumber is a separate string; neither is
        /// filled from the other here.
        /// </summary>
        public long WorkOrderNumber { get; set; }
        public System.DateTime DateCreated { get; set; }
        public int WorkOrderStatus { get; set; }
        public string Contact { get; set; }
        public string Phone { get; set; }
        public System.DateTime WorkOrderDate { get; set; }
        public int SourceType { get; set; }
        public int PriorityType { get; set; }
        public string Notes { get; set; }
        public string UserWorkOrderNumber { get; set; }
        /// <summary>
        /// RepeatInterval and IsRecurring are stored separately; this class schedules nothing from
        /// them and does not check them against each other.
        /// </summary>
        public int RepeatInterval { get; set; }
        public bool IsRecurring { get; set; }
        /// <summary>
        /// The lock fields are plain values, and this class has no locking behavior.
        /// </summary>
        public Nullable<System.DateTime> LockedOn { get; set; }
        public string LockedWorkstation { get; set; }
        public Nullable<System.Guid> LockedByUserId { get; set; }
        /// <summary>
        /// The called, requested and picked up dates are optional; null means no time is recorded
        /// for that event.
        /// </summary>
        public Nullable<System.DateTime> DateCalled { get; set; }
        public Nullable<System.DateTime> DateRequested { get; set; }
        public Nullable<System.DateTime> DatePickedUp { get; set; }
        public string Initials { get; set; }
        public string Company { get; set; }
        public string NameOfPersonCalling { get; set; }
        public string Instructions { get; set; }
        public Nullable<System.Guid> LocationId { get; set; }
        public string ReferenceNumber { get; set; }
        public int WorkOrderType { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual CustomerAddress CustomerAddress { get; set; }
        public virtual DispatchAgreement DispatchAgreement { get; set; }
        public virtual DispatchContainer DispatchContainer { get; set; }
        public virtual DispatchContainerType DispatchContainerType { get; set; }
        public virtual ICollection<DispatchTask> DispatchTasks { get; set; }
        public virtual DispatchTaskTypeFunction DispatchTaskTypeFunction { get; set; }
        public virtual DispatchTrip DispatchTrip { get; set; }
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual Yard Yard1 { get; set; }
        public virtual ICollection<DispatchWorkOrderTaskImage> DispatchWorkOrderTaskImages { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual User User1 { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads { get; set; }
    }
}
