/*
 * Names one vehicle make with a code and an optional disabled flag. It gathers the ticket heads,
 * vehicles, identification numbers and models that refer to it.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class VehicleMake
    {
        /// <summary>
        /// Starts all five collections empty, while IsDisabled stays null.
        /// </summary>
        public VehicleMake()
        {
            this.TicketHeads = new HashSet<TicketHead>();
            this.TicketHeads1 = new HashSet<TicketHead>();
            this.Vehicles = new HashSet<Vehicle>();
            this.VehicleIdentificationNumbers = new HashSet<VehicleIdentificationNumber>();
            this.VehicleModels = new HashSet<VehicleModel>();
        }
    
        public System.Guid Id { get; set; }
        public string Make { get; set; }
        public string MakeCode { get; set; }
        /// <summary>
        /// A nullable bool, so a make can be true, false or null. Code reading it has to treat null
        /// separately from false.
        /// </summary>
        public Nullable<bool> IsDisabled { get; set; }
    
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual ICollection<TicketHead> TicketHeads1 { get; set; }
        public virtual ICollection<Vehicle> Vehicles { get; set; }
        public virtual ICollection<VehicleIdentificationNumber> VehicleIdentificationNumbers { get; set; }
        public virtual ICollection<VehicleModel> VehicleModels { get; set; }
    }
}
