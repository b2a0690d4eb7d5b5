/*
 * Sends a list of ticket item ids to check for related packs. The list starts empty rather than
 * null, so callers can add ids directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckTicketItemRelatedPackRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public List<Guid> TicketItemIds { get; set; }

        public CheckTicketItemRelatedPackRequest()
        {
            this.TicketItemIds = new List<Guid>();
        }
    }
}
