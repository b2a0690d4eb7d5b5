/*
 * Request that records one invalid required field log entry for government reporting. The
 * constructor creates an empty GovernmentReportInvalidRequiredFieldLogInformation, so the property
 * is not null on a fresh request and callers can fill its fields in place or replace it.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog
{
    public class AddGovernmentReportInvalidRequiredFieldLogRequest : BaseRequest
    {
        public AddGovernmentReportInvalidRequiredFieldLogRequest()
        {
            GovernmentReportInvalidRequiredFieldLog = new GovernmentReportInvalidRequiredFieldLogInformation();
        }

        [DataMember]
        public GovernmentReportInvalidRequiredFieldLogInformation GovernmentReportInvalidRequiredFieldLog { get; set; }
    }
}
