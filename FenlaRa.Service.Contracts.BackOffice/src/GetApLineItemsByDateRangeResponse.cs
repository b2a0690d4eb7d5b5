/*
 * Returns pay items, locked entries as strings, related ticket head ids and a cash card flag. Its
 * members and starting values match the customer response, but it derives directly from the
 * session response rather than from that class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByDateRangeResponse : SessionUpdateResponse<ApLineItemPayInformation>
    {
        public GetApLineItemsByDateRangeResponse()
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
