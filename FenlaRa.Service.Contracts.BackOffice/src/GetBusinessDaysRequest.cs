/*
 * Request carrying the date range for a business-day query, with both ends defaulting to today.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBusinessDaysRequest : BaseRequest
    {
        public GetBusinessDaysRequest()
        {
            // DateTime.Today is local midnight, so a fresh request's start and end are equal.
            StartDate = DateTime.Today;
            EndDate = DateTime.Today;
        }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }
    }
}
