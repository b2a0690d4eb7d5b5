/*
 * Carries the report parameters and an IsByTicketIdList flag for the closed-date ticket report.
 * The parameter list starts empty and the flag starts false, and
 * GetTicketsByClosedDateExtendedRequest inherits both.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketsByClosedDateReportRequest : BaseRequest
    {
        public GetTicketsByClosedDateReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
            IsByTicketIdList = false;
        }


        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsByTicketIdList { get; set; }
    }
}
