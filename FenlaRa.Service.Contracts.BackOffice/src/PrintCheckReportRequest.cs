/*
 * Carries the parameters for printing a check report as a list of ReportParameterInformation. The
 * list is created empty, so it is not null on a new request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PrintCheckReportRequest : BaseRequest
    {
        public PrintCheckReportRequest()
            : base()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
