/*
 * Groups inventories and items across yards under one described parent with an int ParentType; the
 * constructor starts both link collections as empty HashSets so links can be added immediately.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class MultiYardParent
    {
        public MultiYardParent()
        {
            this.MultiYardParentInventoryXLinks = new HashSet<MultiYardParentInventoryXLink>();
            this.MultiYardParentItemXLinks = new HashSet<MultiYardParentItemXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string Description { get; set; }
        public int ParentType { get; set; }
    
        public virtual ICollection<MultiYardParentInventoryXLink> MultiYardParentInventoryXLinks { get; set; }
        public virtual ICollection<MultiYardParentItemXLink> MultiYardParentItemXLinks { get; set; }
    }
}
