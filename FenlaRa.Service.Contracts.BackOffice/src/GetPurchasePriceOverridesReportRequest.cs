/*
 * Carries the parameter list for the purchase price overrides report.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPurchasePriceOverridesReportRequest : BaseRequest
    {
        public GetPurchasePriceOverridesReportRequest()
        {
            // Starts empty, so a report with no parameters sends an empty list, not null.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
