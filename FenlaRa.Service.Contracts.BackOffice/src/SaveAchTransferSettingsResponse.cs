/*
 * Carries nothing beyond what BaseResponse holds, as the reply to saving ACH transfer settings.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveAchTransferSettingsResponse : BaseResponse
    {
    }
}
