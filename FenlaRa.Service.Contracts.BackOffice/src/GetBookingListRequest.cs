/*
 * Request for a booking list that carries a flag for including finished bookings, a flag for
 * including voided bookings and a list of yard ids. A new request has both flags false and an
 * empty yard list.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBookingListRequest : RequestAndResponse.BaseRequest
    {
        public GetBookingListRequest()
        {
            IncludeFinished = false;
            IncludeVoided = false;
            Yards = new List<Guid>();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool IncludeFinished { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool IncludeVoided { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }
}
