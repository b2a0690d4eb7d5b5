/*
 * Session-update request carrying a trip to save, an optional TripId and an optional TripStatus.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTripRequest : SessionUpdateRequest
    {
        public SaveTripRequest() 
        {
            this.Trip = new DispatchTripInformation();
            // TripId is null by default and TripStatus is never set here, so both are absent
            // unless a caller fills them.
            this.TripId = null;
            this.SessionItemType = 9;
        }

        [DataMember(IsRequired = true)]
        public DispatchTripInformation Trip { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TripId { get; set; }

        [DataMember( IsRequired = true )]
        public int? TripStatus { get; set; }
    }
}
