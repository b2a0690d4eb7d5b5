/*
 * Request that submits one government report generation log entry. The constructor fills Log with
 * a fresh empty object, so Log is not null on a new request and callers can set its fields in
 * place; the member is marked required for serialization.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class AddGovernmentReportGenerationLogRequest : BaseRequest
    {
        public AddGovernmentReportGenerationLogRequest()
        {
            Log = new GovernmentReportGenerationLogInformation();
        }

        [DataMember(IsRequired = true)]
        public GovernmentReportGenerationLogInformation Log { get; set; }
    }
}
