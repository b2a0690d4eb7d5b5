/*
 * Joins a multi-yard parent to one item in one yard; its only item-side reference is a Commodity,
 * and IsParentItem marks the parent entry.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class MultiYardParentItemXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid ParentId { get; set; }
        public System.Guid ItemId { get; set; }
        public System.Guid YardId { get; set; }
        public bool IsParentItem { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual MultiYardParent MultiYardParent { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
