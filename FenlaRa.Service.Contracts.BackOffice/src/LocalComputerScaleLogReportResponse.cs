/*
 * Response for the local computer scale log report. LocalComputerScaleReport wraps its rows in the
 * generic ReportInformation container, which the constructor creates and which is marked required
 * for serialization.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System.Runtime.Serialization;

    using Information.Report;
    using RequestAndResponse;

    public class LocalComputerScaleLogReportResponse : BaseResponse
    {
        public LocalComputerScaleLogReportResponse()
        {
            this.LocalComputerScaleReport = new ReportInformation<LocalComputerScaleLogReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<LocalComputerScaleLogReportInformation> LocalComputerScaleReport { get; set; }
    }
}
