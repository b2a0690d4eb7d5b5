/*
 * Session-update request assigning a truck, by TruckId, to the trip named by TripId.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateTripTruckRequest : SessionUpdateRequest
    {
        public UpdateTripTruckRequest()
        {
            // Both ids start as Guid.Empty.
            this.TripId = Guid.Empty;
            this.TruckId = Guid.Empty;
            this.SessionItemType = 9;
        }

        [DataMember( IsRequired = true )]
        public Guid TripId { get; set; }

        [DataMember( IsRequired = true )]
        public Guid TruckId { get; set; }
    }
}
