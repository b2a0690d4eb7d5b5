/*
 * A named row within a location, tied to it by a required LocationId, with its own inventories and
 * packs; the constructor starts both collections as empty HashSets so a new row accepts items
 * without null checks.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class LocationRow
    {
        public LocationRow()
        {
            this.Inventories = new HashSet<Inventory>();
            this.Packs = new HashSet<Pack>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid LocationId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<Inventory> Inventories { get; set; }
        public virtual Location Location { get; set; }
        public virtual ICollection<Pack> Packs { get; set; }
    }
}
