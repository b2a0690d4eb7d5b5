/*
 * Carries a single ticket number, a list of yard ids, an optional currency id and a cash card
 * check flag on a session update request, with service-side validation turned on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketNumberRequest : SessionUpdateRequest
    {
        public GetApLineItemsByTicketNumberRequest()
        {
            // The ticket number starts at 0, the currency id starts null and the yard list starts
            // empty.
            TicketNumber = 0;
            Yards = new List<Guid>();
            CurrencyId = null;
            SessionItemType = 0;
            IsServiceSideValidator = true;
        }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }

        [DataMember(IsRequired = true)]
        public bool CheckForCashCard { get; set; }
    }
}
