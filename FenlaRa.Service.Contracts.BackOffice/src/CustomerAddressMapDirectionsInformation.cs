using System;
using System.Runtime.Serialization; 

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Customer Address Map Direction Information
    /// </summary>
    [DataContract]
    public class CustomerAddressMapDirectionsInformation
    {
        /// <summary>
        /// Default Constructor 
        /// </summary>
        public CustomerAddressMapDirectionsInformation()
        {
            // A new Guid is generated on every construction, so each new directions record gets
            // its own key until deserialization replaces it.
            Id = Guid.NewGuid();
            CustomerAddressId = Guid.Empty;
            // Latitude and longitude both start at 0 as decimals. This is a real coordinate, so a
            // zero pair cannot be told apart from a location that was never set.
            Latitude = 0.00m;
            Longitude = 0.00m;
            Directions = string.Empty;
            ZoneTypeUdlvId = null;
            Gps = string.Empty;
            // The icon colour is an HTML hex string in the form #RRGGBB, and the default is black.
            IconColor = "#000000";
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
        }

        /// <summary>
        /// Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// CustomerAddressId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerAddressId { get; set; }

        /// <summary>
        /// ZoneTypeUdlvId 
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ZoneTypeUdlvId { get; set; }

        /// <summary>
        ///Latitude 
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }

        /// <summary>
        ///Longitude 
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }

        /// <summary>
        /// Map Directions
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Directions { get; set; }

        /// <summary>
        /// Gps
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Gps { get; set; }

        /// <summary>
        ///Icon Color HTML
        /// </summary>
        [DataMember(IsRequired = true)]
        public string IconColor { get; set; }

        /// <summary>
        /// Address 1
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        /// <summary>
        /// Adress 2
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DataMember(IsRequired = true)]
        public string City { get; set; }

        /// <summary>
        /// State
        /// </summary>
        [DataMember(IsRequired = true)]
        public string State { get; set; }

        /// <summary>
        /// Zip
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Country { get; set; }
    }
}
