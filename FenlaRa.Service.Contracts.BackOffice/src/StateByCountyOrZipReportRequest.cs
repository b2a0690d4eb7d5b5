/*
 * Request for the state by county or zip report whose only input is a list of report parameters,
 * created empty by the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class StateByCountyOrZipReportRequest : BaseRequest
    {
        public StateByCountyOrZipReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
