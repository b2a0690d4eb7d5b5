using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains data for <see cref="GetSettingResponse"/>
    /// </summary>
    public class GetSettingResponse : GetResponse<SettingInformation>
    {
    }
}
