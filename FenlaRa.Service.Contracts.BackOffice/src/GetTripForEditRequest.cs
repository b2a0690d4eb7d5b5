/*
 * Session-update request naming one trip by TripId.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripForEditRequest : SessionUpdateRequest
    {
        public GetTripForEditRequest()
        {
            this.TripId = Guid.Empty;
            // SessionItemType 9 matches the value every trip session request in these contracts
            // sets.
            this.SessionItemType = 9;
        }


        [DataMember(IsRequired = true)]
        public Guid TripId { get; set; }
    }
}
