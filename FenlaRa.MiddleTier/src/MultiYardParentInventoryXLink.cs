/*
 * Joins a multi-yard parent to one inventory in one yard, with IsParentItem marking whether that
 * inventory is the parent entry.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class MultiYardParentInventoryXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid ParentId { get; set; }
        public System.Guid InventoryId { get; set; }
        public System.Guid YardId { get; set; }
        public bool IsParentItem { get; set; }
    
        public virtual Inventory Inventory { get; set; }
        public virtual MultiYardParent MultiYardParent { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
