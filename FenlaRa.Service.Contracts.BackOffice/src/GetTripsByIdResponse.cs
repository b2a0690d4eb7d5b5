/*
 * Session-update response typed to DispatchTripInformation that returns the full trips in Trips.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripsByIdResponse : SessionUpdateResponse<DispatchTripInformation>
    {
        public GetTripsByIdResponse()
        {
           // Starts empty rather than null.
           this.Trips = new List<DispatchTripInformation>();
        }

        [DataMember( IsRequired = true )]
        public List<DispatchTripInformation> Trips { get; set; }
    }
}
