/*
 * Returns the invoice summary report wrapped in
 * ReportInformation<InvoiceSummaryReportInformation>. The constructor creates an empty wrapper, so
 * ReportData is not null straight after construction.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class InvoiceSummaryReportResponse : BaseResponse
    {
        public InvoiceSummaryReportResponse()
        {
            ReportData = new ReportInformation<InvoiceSummaryReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<InvoiceSummaryReportInformation> ReportData { get; set; }
    }
}
