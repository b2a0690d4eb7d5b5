/*
 * Response contract returning the found trips as DispatchTripListInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchTripResponse : RequestAndResponse.BaseResponse
    {
        public SearchTripResponse()
        {
           // Starts empty rather than null.
           this.Trips = new List<DispatchTripListInformation>();
        }

         [DataMember( IsRequired = true )]
        public List<DispatchTripListInformation> Trips { get; set; }
    }
}
