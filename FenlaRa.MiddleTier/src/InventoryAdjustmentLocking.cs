/*
 * Records which user locked an inventory item and when, with navigations to that Inventory and
 * User.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class InventoryAdjustmentLocking
    {
        public System.Guid Id { get; set; }
        public System.Guid InventoryId { get; set; }
        public System.Guid LockedByUserId { get; set; }
        public System.DateTime DateLocked { get; set; }
    
        public virtual Inventory Inventory { get; set; }
        public virtual User User { get; set; }
    }
}
