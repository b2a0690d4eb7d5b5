/*
 * Carries several ticket numbers, a list of yard ids and an optional currency id on a session
 * update request, with service-side validation on. Unlike the single-ticket request, it has no
 * cash card flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketNumbersRequest : SessionUpdateRequest
    {
        public GetApLineItemsByTicketNumbersRequest()
        {
            TicketNumbers = new List<long>();
            Yards = new List<Guid>();
            // Currency stays null unless it is set.
            CurrencyId = null;
            SessionItemType = 0;
            IsServiceSideValidator = true;
        }

        [DataMember(IsRequired = true)]
        public List<long> TicketNumbers { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }
}
