/*
 * Empty reply to a single checking account update; BaseResponse members only.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings
{
    public class UpdateSettingsCheckingAccountResponse : BaseResponse
    {
    }
}
