namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Provides information for the Inventory Adjustment Locking Process.
    /// </summary>
    [DataContract]
    public class InventoryAdjustmentLockInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryAdjustmentLockInformation()
        {
            // Guid.Empty for the lock and inventory ids means no lock record or target has been
            // assigned yet.
            this.Id = Guid.Empty;
            this.InventoryId = Guid.Empty;
            // The lock time is taken at construction, so a lock built early and sent later carries
            // the earlier time.
            this.DateLocked = DateHelper.Now();
            // Guid.Empty means no user is recorded. The LockedByUser and InventoryName strings are
            // left null here.
            this.LockedByUserId = Guid.Empty;
        }

        /// <summary>
        /// The Id of this lock instance.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The Id of the record to be locked.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        /// <summary>
        /// The Date the lock was issued.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateLocked { get; set; }

        /// <summary>
        /// The user Id of the person that requested the lock.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid LockedByUserId { get; set; }

        /// <summary>
        /// The name of the person that requested the lock.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LockedByUser { get; set; }

        /// <summary>
        /// The name of the inventory being locked.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }
    }
}
