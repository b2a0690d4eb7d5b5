/*
 * Request for a customer receipt search, combining free text, a start date and a yard filter list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomersReceiptsRequest : BaseRequest
    {
        public GetCustomersReceiptsRequest()
        {
            // Defaults give an empty search string, an empty yard list and a start date from
            // DateHelper.Now(), so no member is null or DateTime.MinValue on a fresh request.
            SearchText = string.Empty;
            YardList = new List<YardListInformation>();
            StartDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }
    }
}
