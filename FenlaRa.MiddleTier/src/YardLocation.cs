/*
 * Describes one location of a yard: address, phone, map coordinates, flags and numbering, linked
 * to its yard and optionally to a user-defined list value.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class YardLocation
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// Nullable, so a location may have no zone value.
        /// </summary>
        public Nullable<System.Guid> ZoneUdlvId { get; set; }
        public string Description { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public System.DateTime DateCreated { get; set; }
        public bool IsDisabled { get; set; }
        /// <summary>
        /// Coordinates are decimal rather than double, so stored values keep their exact digits.
        /// </summary>
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public bool IsDefault { get; set; }
        public long YardLocationNumber { get; set; }
        public string InternalYardLocationNumber { get; set; }
        public string IconColor { get; set; }
    
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
