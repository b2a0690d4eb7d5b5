/*
 * Returns pay items, locked entries as strings, related ticket head ids and a cash card display
 * flag. The inherited session response is typed to the same pay item class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByCustomerResponse : SessionUpdateResponse<ApLineItemPayInformation>
    {
        public GetApLineItemsByCustomerResponse()
        {
            ApPayList = new List<ApLineItemPayInformation>();
            // All three lists start empty, not null.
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
