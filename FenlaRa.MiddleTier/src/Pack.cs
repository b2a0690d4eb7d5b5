/*
 * Describes one pack of an inventory item in a yard: its tag and internal numbers, status as an
 * int, gross, tare and net weights beside the scale's own gross and tare, quantity and cost,
 * creation, close and void dates, and lock details naming a user, a time and a workstation.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class Pack
    {
        public System.Guid Id { get; set; }
        public System.Guid InventoryId { get; set; }
        public System.Guid YardId { get; set; }
        public Nullable<System.Guid> LocationId { get; set; }
        public Nullable<System.Guid> RowId { get; set; }
        /// <summary>
        /// LocationId, RowId and CustomerId are nullable, so a pack may have none of them.
        /// </summary>
        public Nullable<System.Guid> CustomerId { get; set; }
        public System.Guid PackTypeUdlvId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        /// <summary>
        /// Of the three lock fields, the user key and time are nullable, so they read null when no
        /// lock is recorded.
        /// </summary>
        public Nullable<System.Guid> PackLockedByUserId { get; set; }
        public long TagNumber { get; set; }
        public string InternalPackNumber { get; set; }
        public bool InternalNumberEdited { get; set; }
        public int PackStatus { get; set; }
        public string PrintDescription { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal NetWeight { get; set; }
        public decimal ScaleGrossWeight { get; set; }
        public decimal ScaleTareWeight { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal Quantity { get; set; }
        public decimal Cost { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateClosed { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
        public Nullable<System.DateTime> PackLockedOn { get; set; }
        public string PackLockedWorkstation { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual Inventory Inventory { get; set; }
        public virtual Location Location { get; set; }
        /// <summary>
        /// A single User navigation sits beside three user keys: CreatedByUserId, VoidedByUserId
        /// and PackLockedByUserId.
        /// </summary>
        public virtual User User { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
