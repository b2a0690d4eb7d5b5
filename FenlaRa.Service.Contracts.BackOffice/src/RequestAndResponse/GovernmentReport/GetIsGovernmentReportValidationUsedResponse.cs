/*
 * Reply answering whether government report validation is in use. The flag starts false and is
 * marked required, so an untouched reply reads as not used.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetIsGovernmentReportValidationUsedResponse : BaseResponse
    {
        public GetIsGovernmentReportValidationUsedResponse()
        {
            IsGovernmentReportValidationUsed = false;
        }

        [DataMember(IsRequired=true)]
        public bool IsGovernmentReportValidationUsed { get; set; }
    }
}
