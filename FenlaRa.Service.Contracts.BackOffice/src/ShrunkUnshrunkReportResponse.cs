/*
 * Reply to the shrunk/unshrunk report request, wrapping ShrunkUnshrunkReportInformation rows in a
 * ReportInformation that the constructor creates, so ReportData is non-null on a fresh response.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ShrunkUnshrunkReportResponse : BaseResponse
    {
        public ShrunkUnshrunkReportResponse()
        {
            ReportData = new ReportInformation<ShrunkUnshrunkReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<ShrunkUnshrunkReportInformation> ReportData { get; set; }
    }
}
