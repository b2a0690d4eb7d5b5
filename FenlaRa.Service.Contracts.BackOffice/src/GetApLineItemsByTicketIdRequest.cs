/*
 * Session update request for the AP line items of one ticket, together with a list of yard ids and
 * an optional currency id. The constructor clears the ticket id, leaves the currency null, empties
 * the yard list and sets the inherited session values.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketIdRequest : SessionUpdateRequest
    {
        public GetApLineItemsByTicketIdRequest()
        {
            TicketId = Guid.Empty;
            Yards = new List<Guid>();
            // CurrencyId is nullable, so it starts as null rather than Guid.Empty.
            CurrencyId = null;
            SessionItemType = 0;
            IsServiceSideValidator = true;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<Guid> Yards { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid TicketId { get; set; }
    }
}
