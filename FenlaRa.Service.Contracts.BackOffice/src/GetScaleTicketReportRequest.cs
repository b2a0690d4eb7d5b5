/*
 * Request for a scale ticket report: a list of report parameters plus a sort flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetScaleTicketReportRequest : BaseRequest
    {
        public GetScaleTicketReportRequest()
        {
            // Sorting is off and the parameter list empty by default, so a request sent unchanged
            // carries no parameters and has AllowSort false.
            AllowSort = false;
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public bool AllowSort { get; set; }
        
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
