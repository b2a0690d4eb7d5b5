/*
 * Records one action on a dispatch task by a user at ActionDateTime, holding a Reason along with
 * the task's status, sequence, locations, route, mileage and state values.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DispatchTaskLog
    {
        public System.Guid Id { get; set; }
        public System.Guid TaskId { get; set; }
        public System.Guid UserId { get; set; }
        /// <summary>
        /// These values are a snapshot held in this log row; later changes to the task do not
        /// update them.
        /// </summary>
        public int TaskStatus { get; set; }
        public string Reason { get; set; }
        public int Sequence { get; set; }
        public System.Guid FromLocationId { get; set; }
        public System.Guid ToLocationId { get; set; }
        public System.DateTime ActionDateTime { get; set; }
        public Nullable<System.Guid> RouteId { get; set; }
        public int StartingMileage { get; set; }
        public int EndingMileage { get; set; }
        public int StartingState { get; set; }
        public int EndingState { get; set; }
    
        public virtual DispatchTask DispatchTask { get; set; }
        public virtual Route Route { get; set; }
        public virtual User User { get; set; }
    }
}
