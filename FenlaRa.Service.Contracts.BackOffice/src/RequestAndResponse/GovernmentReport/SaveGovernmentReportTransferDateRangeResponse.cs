/*
 * Empty reply to saving a transfer date range; BaseResponse members only.
 */
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class SaveGovernmentReportTransferDateRangeResponse : BaseResponse
    {
    }
}
