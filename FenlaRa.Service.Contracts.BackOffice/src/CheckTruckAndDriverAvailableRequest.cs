/*
 * Request contract carrying the truck and driver entries to check, sent as one required list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckTruckAndDriverAvailableRequest : RequestAndResponse.BaseRequest
    {
        public CheckTruckAndDriverAvailableRequest()
        {
            // Starts empty so callers can add entries without a null check first.
            this.TruckAndDriverForTrips = new List<TruckAndDriverForTripInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<TruckAndDriverForTripInformation> TruckAndDriverForTrips { get;set; }
    }
}
