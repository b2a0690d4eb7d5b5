/*
 * Request contract naming one trip by TripId whose work order images are wanted; the id starts as
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrderImagesByTripIdRequest : RequestAndResponse.BaseRequest
    {
        public GetWorkOrderImagesByTripIdRequest()
        {
            this.TripId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TripId { get; set; }
    }
}
