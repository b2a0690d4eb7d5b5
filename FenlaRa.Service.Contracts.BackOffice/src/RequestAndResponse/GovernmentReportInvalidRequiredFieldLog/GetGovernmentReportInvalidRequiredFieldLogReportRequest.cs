/*
 * Request for the invalid required field log report, driven by a list of
 * ReportParameterInformation entries. The list starts empty rather than null, so a request with no
 * parameters still carries an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog
{
    public class GetGovernmentReportInvalidRequiredFieldLogReportRequest : BaseRequest
    {
        public GetGovernmentReportInvalidRequiredFieldLogReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
