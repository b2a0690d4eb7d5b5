/*
 * Request for the shrunk/unshrunk report whose only input is a list of report parameters, created
 * empty by the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ShrunkUnshrunkReportRequest : BaseRequest
    {
        public ShrunkUnshrunkReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
