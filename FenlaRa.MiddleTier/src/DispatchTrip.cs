/*
 * Describes one dispatch trip for a yard: optional driver, truck and date span, trip number,
 * status, completion flag, Sequence and lock fields, and gathers its tasks and work orders.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class DispatchTrip
    {
        public DispatchTrip()
        {
            this.DispatchTasks = new HashSet<DispatchTask>();
            this.DispatchWorkOrders = new HashSet<DispatchWorkOrder>();
        }
    
        public System.Guid Id { get; set; }
        public Nullable<System.Guid> DriverId { get; set; }
        public Nullable<System.Guid> TruckId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public System.Guid YardId { get; set; }
        public Nullable<System.DateTime> BeginDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public long TripNumber { get; set; }
        /// <summary>
        /// TripStatus and IsCompleted are stored separately, and nothing here keeps them
        /// consistent.
        /// </summary>
        public int TripStatus { get; set; }
        public System.DateTime DateCreated { get; set; }
        public bool IsCompleted { get; set; }
        public int Sequence { get; set; }
        /// <summary>
        /// LockedOn, LockedWorkstation and LockedByUserId are plain values; this class does not
        /// acquire, check or release a lock, and it does not keep the three consistent with each
        /// other.
        /// </summary>
        public Nullable<System.DateTime> LockedOn { get; set; }
        public string LockedWorkstation { get; set; }
        public Nullable<System.Guid> LockedByUserId { get; set; }
    
        public virtual ICollection<DispatchTask> DispatchTasks { get; set; }
        public virtual Driver Driver { get; set; }
        public virtual Truck Truck { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders { get; set; }
    }
}
