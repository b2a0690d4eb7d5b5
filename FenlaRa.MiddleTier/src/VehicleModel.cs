/*
 * Names one model under a make, with code and type strings and an optional disabled flag. It
 * gathers the ticket heads, vehicles and identification numbers that refer to it, plus a reference
 * back to its VehicleMake.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class VehicleModel
    {
        /// <summary>
        /// Creates only the four collections, so the VehicleMake reference starts null.
        /// </summary>
        public VehicleModel()
        {
            this.TicketHeads = new HashSet<TicketHead>();
            this.TicketHeads1 = new HashSet<TicketHead>();
            this.Vehicles = new HashSet<Vehicle>();
            this.VehicleIdentificationNumbers = new HashSet<VehicleIdentificationNumber>();
        }
    
        public System.Guid Id { get; set; }
        /// <summary>
        /// VehicleMakeId is a required Guid, and the VehicleMake reference is separate. Changing
        /// one leaves the other as it was.
        /// </summary>
        public System.Guid VehicleMakeId { get; set; }
        public string Model { get; set; }
        public string ModelCode { get; set; }
        public string ModelType { get; set; }
        public Nullable<bool> IsDisabled { get; set; }
    
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual ICollection<TicketHead> TicketHeads1 { get; set; }
        public virtual ICollection<Vehicle> Vehicles { get; set; }
        public virtual ICollection<VehicleIdentificationNumber> VehicleIdentificationNumbers { get; set; }
        public virtual VehicleMake VehicleMake { get; set; }
    }
}
