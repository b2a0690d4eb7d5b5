/*
 * Empty reply to removing a single log entry; BaseResponse members only.
 */
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog
{
    public class RemoveGovernmentReportInvalidRequiredFieldLogResponse : BaseResponse
    {
    }
}
