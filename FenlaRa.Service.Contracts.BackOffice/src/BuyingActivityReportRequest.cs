/*
 * Request for the buying activity report whose only payload is a list of report parameters,
 * created empty so callers can add entries directly.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class BuyingActivityReportRequest : BaseRequest
    {
        public BuyingActivityReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
