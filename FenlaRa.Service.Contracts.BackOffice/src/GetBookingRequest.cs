/*
 * Session update request for one booking by id, with the inherited SessionItemType set to 3, the
 * same value SaveBookingRequest uses.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBookingRequest : SessionUpdateRequest
    {
        public GetBookingRequest()
        {
            Id = Guid.Empty;
            SessionItemType = 3;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
