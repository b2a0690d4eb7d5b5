/*
 * Extends the single-ticket request with a list of ticket ids. The base constructor runs first, so
 * TicketId, Yards and CurrencyId keep the defaults it sets.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketIdsRequest : GetApLineItemsByTicketIdRequest
    {
        public GetApLineItemsByTicketIdsRequest()
        {
            TicketIds = new List<Guid>();
            SessionItemType = 0;
            IsServiceSideValidator = true;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<Guid> TicketIds { get; set; }
    }
}
