/*
 * Response contract returning truck and driver entries in the same list type that the request
 * carries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckTruckAndDriverAvailableResponse : RequestAndResponse.BaseResponse
    {
        public CheckTruckAndDriverAvailableResponse()
        {
            // Starts empty, so a response built here with no entries holds an empty list rather
            // than null.
            this.TruckAndDriverForTrips = new List<TruckAndDriverForTripInformation>();
        }
        [DataMember( IsRequired = true )]
        public List<TruckAndDriverForTripInformation> TruckAndDriverForTrips { get; set; }
    }
}
