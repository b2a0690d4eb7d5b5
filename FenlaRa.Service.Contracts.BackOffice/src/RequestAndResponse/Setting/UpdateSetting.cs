/*
 * Sends a whole SettingInformation object through the generic UpdateRequest base. The response is
 * empty.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    public class UpdateSettingRequest : UpdateRequest<SettingInformation>
    {
    }

    public class UpdateSettingResponse : BaseResponse
    {
    }
}
