/*
 * Request contract naming one trip by TripId, starting as Guid.Empty, to fetch its work orders.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrdersByTripIdRequest : RequestAndResponse.BaseRequest
    {
        public GetWorkOrdersByTripIdRequest()
        {
            this.TripId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TripId { get; set; }
    }
}
