/*
 * Holds a map point and free-text directions for one customer address, with an optional zone-type
 * list value and text fields for a GPS value and an icon color.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CustomerAddressMapDirection
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerAddressId { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string Directions { get; set; }
        public Nullable<System.Guid> ZoneTypeUdlvId { get; set; }
        public string Gps { get; set; }
        public string IconColor { get; set; }
    
        public virtual CustomerAddress CustomerAddress { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
    }
}
