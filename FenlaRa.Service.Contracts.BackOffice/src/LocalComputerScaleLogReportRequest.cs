/*
 * Request for the local computer scale log report, carrying report parameters in a list that the
 * constructor creates empty.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System.Collections.Generic;

    using RequestAndResponse;

    public class LocalComputerScaleLogReportRequest : BaseRequest
    {
        public LocalComputerScaleLogReportRequest()
        {
            this.Parameters = new List<ReportParameterInformation>();
        }

        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
