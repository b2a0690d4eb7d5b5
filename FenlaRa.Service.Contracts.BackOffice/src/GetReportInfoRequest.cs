/*
 * Request for summary information on one report, identified by a Guid and a name.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportInfoRequest : BaseRequest
    {
        public GetReportInfoRequest()
        {
            ReportId = Guid.Empty;
            // ReportId starts at Guid.Empty and ReportName as an empty string rather than null.
            ReportName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string ReportName { get; set; }
    }
}
