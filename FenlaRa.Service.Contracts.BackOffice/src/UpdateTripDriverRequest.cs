/*
 * Session-update request assigning a driver, by DriverId, to the trip named by TripId.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateTripDriverRequest : SessionUpdateRequest
    {
        public UpdateTripDriverRequest()
        {
            // Both ids start as Guid.Empty.
            this.TripId = Guid.Empty;
            this.DriverId = Guid.Empty;
            this.SessionItemType = 9;
        }

        [DataMember( IsRequired = true )]
        public Guid TripId { get; set; }

        [DataMember( IsRequired = true )]
        public Guid DriverId { get; set; }
    }
}
