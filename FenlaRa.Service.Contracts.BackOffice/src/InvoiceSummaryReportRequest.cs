/*
 * Carries the ReportParameterInformation values for the invoice summary report. The list is
 * created empty, so callers can add parameters without creating the list first.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class InvoiceSummaryReportRequest : BaseRequest
    {
        public InvoiceSummaryReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
