/*
 * Asks for the customer special pricing report, passing its report parameters as a list of
 * ReportParameterInformation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerSpecialPricingReportRequest : BaseRequest
    {
        public GetCustomerSpecialPricingReportRequest()
        {
            // Starts empty, so callers append only the parameters they need.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
