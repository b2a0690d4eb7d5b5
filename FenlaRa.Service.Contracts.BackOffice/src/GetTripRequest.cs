/*
 * Request contract naming one trip by TripId, which starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripRequest : RequestAndResponse.BaseRequest
    {
        public GetTripRequest()
        {
            this.TripId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TripId { get; set; }
    }
}
