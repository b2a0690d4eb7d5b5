/*
 * Carries a start and end ticket number, a group id, a yard list, an optional currency id and a
 * cash card flag on a session update request, with service-side validation on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketRangeRequest : SessionUpdateRequest
    {
        public GetApLineItemsByTicketRangeRequest()
        {
            // Both bounds start at -1 rather than 0, so a request built in code that never sets
            // them carries -1 for each. Nothing here checks that the start is at most the end.
            StartTicketNumber = -1;
            EndTicketNumber = -1;
            GroupId = Guid.Empty;
            YardList = new List<YardListInformation>();
            SessionItemType = 0;
            IsServiceSideValidator = true;
        }

        [DataMember(IsRequired = true)]
        public long StartTicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long EndTicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid GroupId { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public bool CheckForCashCard { get; set; }
    }
}
