/*
 * Stores one vehicle owned by a customer. It holds optional make, model, color and body keys, text
 * year, plate and state, an int weight, a trailer flag and a last update time, along with a group
 * of Old-prefixed strings. It also carries references to the Customer, make, model and two
 * UserDefinedListValue records.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class Vehicle
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public Nullable<System.Guid> ColorUdlvId { get; set; }
        public Nullable<System.Guid> VehicleMakeId { get; set; }
        public Nullable<System.Guid> VehicleModelId { get; set; }
        public Nullable<System.Guid> BodyUdlvId { get; set; }
        /// <summary>
        /// Year is a string here, unlike the nullable int Year on VehicleIdentificationNumber, so
        /// nothing checks it as a number. Weight is a non-nullable int that starts at zero.
        /// </summary>
        public string Year { get; set; }
        public string Plate { get; set; }
        public string State { get; set; }
        public int Weight { get; set; }
        public System.DateTime LastUpdate { get; set; }
        /// <summary>
        /// The Old-prefixed strings are plain text, and no key or reference in this class is tied
        /// to them.
        /// </summary>
        public string OldCUSTNO { get; set; }
        public string OldDELIVID { get; set; }
        public string OldDELIVMAKE { get; set; }
        public string OldDELIVMODEL { get; set; }
        public string OldDELIVCOLOR { get; set; }
        public string OldDELIVBODY { get; set; }
        public string OldDELMODELSX { get; set; }
        public bool IsTrailer { get; set; }
    
        public virtual Customer Customer { get; set; }
        /// <summary>
        /// Two references share the same type. This class does not show which of ColorUdlvId and
        /// BodyUdlvId backs which reference.
        /// </summary>
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue1 { get; set; }
        public virtual VehicleMake VehicleMake { get; set; }
        public virtual VehicleModel VehicleModel { get; set; }
    }
}
