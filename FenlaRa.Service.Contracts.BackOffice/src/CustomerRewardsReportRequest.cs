/*
 * Request for the customer rewards report, passing its settings as a list of report parameters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CustomerRewardsReportRequest : BaseRequest
    {
        public CustomerRewardsReportRequest() : base()
        {
            // Starts empty rather than null, so callers can add parameters straight away.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
