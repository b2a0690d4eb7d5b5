/*
 * Describes a named yard location with a postal address and a disabled flag, and holds collections
 * of inventories, rows and packs. The constructor gives each collection an empty HashSet so
 * callers can add to it at once, although the public setters still allow replacing them. YardId is
 * required, and Yard is its reference property.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Location
    {
        public Location()
        {
            this.Inventories = new HashSet<Inventory>();
            this.LocationRows = new HashSet<LocationRow>();
            this.Packs = new HashSet<Pack>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public bool IsDisabled { get; set; }
    
        public virtual ICollection<Inventory> Inventories { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<LocationRow> LocationRows { get; set; }
        public virtual ICollection<Pack> Packs { get; set; }
    }
}
