/*
 * Returns pay items, locked entries as strings, related ticket head ids and a cash card flag. It
 * has the same members and empty starting lists as the date range and customer responses, each
 * declared separately rather than inherited.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketRangeResponse : SessionUpdateResponse<ApLineItemPayInformation>
    {
        public GetApLineItemsByTicketRangeResponse()
        {
            ApPayList = new List<ApLineItemPayInformation>();
            LockedList = new List<string>();
            RelatedTicketHeadIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<ApLineItemPayInformation> ApPayList { get; set; }

        [DataMember(IsRequired = true)]
        public List<string> LockedList { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> RelatedTicketHeadIds { get; set; }

        [DataMember(IsRequired = true)]
        public bool ShowCashCard { get; set; }
    }
}
