/*
 * Names a kind of truck with a description, notes and icon color, and starts with empty
 * collections for the trucks of that type and for its container-type links.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TruckType
    {
        public TruckType()
        {
            this.Trucks = new HashSet<Truck>();
            this.TruckContainerTypesXLinks = new HashSet<TruckContainerTypesXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public string IconColor { get; set; }
    
        public virtual ICollection<Truck> Trucks { get; set; }
        public virtual ICollection<TruckContainerTypesXLink> TruckContainerTypesXLinks { get; set; }
    }
}
