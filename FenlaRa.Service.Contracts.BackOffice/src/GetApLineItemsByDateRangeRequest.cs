/*
 * Carries a start date, an end date, a group id, a yard list, an optional currency id and a cash
 * card flag on a session update request, with service-side validation turned on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByDateRangeRequest : SessionUpdateRequest
    {
        public GetApLineItemsByDateRangeRequest()
        {
            // Each date reads DateTime.Now separately, so EndDate can be a few ticks later than
            // StartDate. Both are local time, and the class does not check their order.
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            GroupId = Guid.Empty;
            YardList = new List<YardListInformation>();
            SessionItemType = 0;
            IsServiceSideValidator = true;
        }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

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
