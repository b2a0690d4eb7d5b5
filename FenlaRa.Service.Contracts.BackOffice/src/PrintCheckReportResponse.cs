/*
 * Returns the printed check report as one ReportPrintedCheckInformation object. It is created in
 * the constructor, so ReportItems is not null on a new response.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PrintCheckReportResponse : BaseResponse
    {
        public PrintCheckReportResponse()
            : base()
        {
            ReportItems = new ReportPrintedCheckInformation();
        }

        [DataMember(IsRequired = true)]
        public ReportPrintedCheckInformation ReportItems { get; set; }
    }
}
