/*
 * Response holding the drawer close-out report in a ReportInformation wrapper typed with
 * ClosedDrawerReportInformation rows.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDrawerCloseOutReportResponse : BaseResponse
    {
        public GetDrawerCloseOutReportResponse() : base()
        {
            // Created in the constructor so a new response never has a null CloseOutDrawerReport.
            CloseOutDrawerReport = new ReportInformation<ClosedDrawerReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<ClosedDrawerReportInformation> CloseOutDrawerReport { get; set; }
    }
}
