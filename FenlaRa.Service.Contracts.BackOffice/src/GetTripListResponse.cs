/*
 * Session-update response, typed to DispatchTripListInformation, that returns the trips in Trips.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripListResponse : SessionUpdateResponse<DispatchTripListInformation>
    {
        public GetTripListResponse()
        {
           // Starts empty rather than null.
           this.Trips = new List<DispatchTripListInformation>();
        }

        [DataMember( IsRequired = true )]
        public List<DispatchTripListInformation> Trips { get; set; }
    }
}
