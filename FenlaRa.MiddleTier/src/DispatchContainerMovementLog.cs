/*
 * Records one status and location entry for a dispatch container at EntryDate, holding its own
 * copy of the location, coordinates and address, and optionally linking a task, a related customer
 * and a user.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DispatchContainerMovementLog
    {
        public System.Guid Id { get; set; }
        public System.Guid DispatchContainerId { get; set; }
        public int ContainerStatus { get; set; }
        public System.Guid LocationId { get; set; }
        public string Location { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public System.DateTime EntryDate { get; set; }
        /// <summary>
        /// TaskId, RelatedCustomerId and UserId are optional, and null means the entry has no such
        /// link; EntryDate and DateAdded are set separately.
        /// </summary>
        public Nullable<System.Guid> TaskId { get; set; }
        public Nullable<System.Guid> RelatedCustomerId { get; set; }
        public System.DateTime DateAdded { get; set; }
        public Nullable<System.Guid> UserId { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual DispatchContainer DispatchContainer { get; set; }
        public virtual DispatchTask DispatchTask { get; set; }
    }
}
