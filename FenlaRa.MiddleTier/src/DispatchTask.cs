/*
 * Describes one task within a dispatch trip and work order: its type, Sequence, from and to
 * locations, status, starting and ending coordinates, mileage and state, and an optional route. It
 * also gathers the container links, movement log entries, task log entries and images that refer
 * to it.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class DispatchTask
    {
        /// <summary>
        /// Each of the four collections starts empty, so logs, links and images can be added to a
        /// new task without a null check.
        /// </summary>
        public DispatchTask()
        {
            this.DispatchContainerMovementLogs = new HashSet<DispatchContainerMovementLog>();
            this.DispatchTaskContainerXLinks = new HashSet<DispatchTaskContainerXLink>();
            this.DispatchTaskLogs = new HashSet<DispatchTaskLog>();
            this.DispatchWorkOrderTaskImages = new HashSet<DispatchWorkOrderTaskImage>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid DispatchTripId { get; set; }
        public System.Guid WorkOrderId { get; set; }
        public System.Guid TaskTypeId { get; set; }
        public int Sequence { get; set; }
        public System.Guid FromLocationId { get; set; }
        public System.Guid ToLocationId { get; set; }
        public int TaskStatus { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Starting and ending coordinates are decimals with no range check, and they are kept
        /// apart from the location ids.
        /// </summary>
        public decimal StartingLatitude { get; set; }
        public decimal StartingLongitude { get; set; }
        public decimal EndingLatitude { get; set; }
        public decimal EndingLongitude { get; set; }
        public Nullable<System.Guid> RouteId { get; set; }
        /// <summary>
        /// Mileage readings are ints, and nothing here requires EndingMileage to be at least
        /// StartingMileage; for example, a start of 1200 and an end of 1150 is accepted.
        /// </summary>
        public int StartingMileage { get; set; }
        public int EndingMileage { get; set; }
        public int StartingState { get; set; }
        public int EndingState { get; set; }
    
        public virtual ICollection<DispatchContainerMovementLog> DispatchContainerMovementLogs { get; set; }
        public virtual DispatchTaskType DispatchTaskType { get; set; }
        public virtual DispatchTrip DispatchTrip { get; set; }
        public virtual DispatchWorkOrder DispatchWorkOrder { get; set; }
        public virtual Route Route { get; set; }
        public virtual ICollection<DispatchTaskContainerXLink> DispatchTaskContainerXLinks { get; set; }
        public virtual ICollection<DispatchTaskLog> DispatchTaskLogs { get; set; }
        public virtual ICollection<DispatchWorkOrderTaskImage> DispatchWorkOrderTaskImages { get; set; }
    }
}
