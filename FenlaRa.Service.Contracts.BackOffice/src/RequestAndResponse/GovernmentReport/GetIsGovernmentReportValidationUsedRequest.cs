/*
 * Request with no fields of its own, asking whether government report validation is in use.
 */
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetIsGovernmentReportValidationUsedRequest : BaseRequest
    {
    }
}
