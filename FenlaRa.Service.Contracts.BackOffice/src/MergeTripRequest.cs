/*
 * Session-update request naming a target trip and the ids of the trips to merge with it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class MergeTripRequest : SessionUpdateRequest
    {
        public MergeTripRequest()
        {
            this.TripId = Guid.Empty;
            // MergeTripIds starts empty and TripId starts as Guid.Empty.
            this.MergeTripIds = new List< Guid >();
            this.SessionItemType = 9;
        }

        [DataMember( IsRequired=true )]
        public Guid TripId { get; set; }

        [DataMember( IsRequired=true )]
        public List< Guid > MergeTripIds { get; set; }

    }
}
