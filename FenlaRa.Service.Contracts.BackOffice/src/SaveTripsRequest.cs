/*
 * Session-update request carrying several trips to save at once.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTripsRequest : SessionUpdateRequest
    {
        public SaveTripsRequest() 
        {
            // Starts empty; SessionItemType matches the other trip requests.
            this.Trips = new List<DispatchTripInformation>();
            this.SessionItemType = 9;
        }

        [DataMember(IsRequired = true)]
        public List<DispatchTripInformation> Trips { get; set; }
    }
}
