/*
 * Booking search request that carries the same include flags and yard list as
 * GetBookingListRequest, plus a search text. A new request has both flags false, an empty search
 * text and no yards.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchBookingRequest : RequestAndResponse.BaseRequest
    {
        public SearchBookingRequest()
        {
            IncludeFinished = false;
            IncludeVoided = false;
            SearchText = string.Empty;
            Yards = new List<Guid>();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool IncludeFinished { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool IncludeVoided { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string SearchText { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }
}
