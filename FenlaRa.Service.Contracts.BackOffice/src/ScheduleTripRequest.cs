/*
 * Session-update request that sets a trip's begin and end dates and its status.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ScheduleTripRequest : SessionUpdateRequest
    {
        public ScheduleTripRequest()
        {
            this.TripId = Guid.Empty;
            // Both dates start as null, so an unset date is absent rather than a default DateTime;
            // Status starts at zero and TripId at Guid.Empty.
            this.BeginDate = null;
            this.EndDate = null;
            this.Status = 0;
            this.SessionItemType = 9;
        }

        [DataMember( IsRequired = true )]
        public Guid TripId { get; set; }

        [DataMember( IsRequired = true )]
        public DateTime? BeginDate { get; set; }

        [DataMember( IsRequired = true )]
        public DateTime? EndDate { get; set; }

        [DataMember( IsRequired = true )]
        public int Status { get; set; }
    }
}
