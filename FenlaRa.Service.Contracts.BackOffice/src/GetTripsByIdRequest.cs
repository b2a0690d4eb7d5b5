/*
 * Session-update request for several trips by id, with a Lock flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripsByIdRequest : SessionUpdateRequest
    {
        public GetTripsByIdRequest()
        {
            // Lock is not set here, so it starts false; IsServiceSideValidator is set true as in
            // GetTripListRequest.
            this.TripIds = new List<Guid>();
            this.IsServiceSideValidator = true;
            this.SessionItemType = 9;
        }

        [DataMember( IsRequired = true )]
        public List<Guid> TripIds { get; set; }

        [DataMember( IsRequired = true )]
        public bool Lock { get; set; }
    }
}
