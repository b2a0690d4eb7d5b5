/*
 * Searches tickets by delivery vehicle within a date range and a set of yards, using license and
 * year search text plus make, model, body and color values from user-defined lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketsByDeliveryVehicleRequest : BaseRequest
    {
        public GetTicketsByDeliveryVehicleRequest()
        {
            // Every reference member starts non-null: an empty yard list, empty search strings and
            // four empty UserDefinedListInformation objects.
            Yards = new List<Guid>();
            LicenseSearchText = string.Empty;
            YearSearchText = string.Empty;
            VehicleMake = new UserDefinedListInformation();
            VehicleModel = new UserDefinedListInformation();
            VehicleBody = new UserDefinedListInformation();
            VehicleColor = new UserDefinedListInformation();
        }

        /// <summary>
        /// The constructor leaves both dates at DateTime.MinValue unless the caller sets the range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }

        [DataMember(IsRequired = true)]
        public string LicenseSearchText { get; set; }

        /// <summary>
        /// The year is sent as text rather than a number and defaults to an empty string.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YearSearchText { get; set; }

        [DataMember(IsRequired = true)]
        public UserDefinedListInformation VehicleMake { get; set; }

        [DataMember(IsRequired = true)]
        public UserDefinedListInformation VehicleModel { get; set; }

        [DataMember(IsRequired = true)]
        public UserDefinedListInformation VehicleBody { get; set; }

        [DataMember(IsRequired = true)]
        public UserDefinedListInformation VehicleColor { get; set; }
    }
}
