/*
 * Reply holding one generation log entry. The constructor places an empty
 * GovernmentReportGenerationLogInformation in LogInformation, so readers get an object instead of
 * null even when nothing is filled in.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportGenerationLogResponse : BaseResponse
    {
        public GetGovernmentReportGenerationLogResponse()
        {
            LogInformation = new GovernmentReportGenerationLogInformation();
        }

        [DataMember(IsRequired = true)]
        public GovernmentReportGenerationLogInformation LogInformation { get; set; }
    }
}
