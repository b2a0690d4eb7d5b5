/*
 * Reply listing checking account settings by closing GetCollectionResponse over
 * SettingCheckingAccountInformation; no members are added here.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.LocalComputerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings
{
    public class GetLocalComputerSettingsCheckingAccountCollectionResponse : GetCollectionResponse<SettingCheckingAccountInformation>
    {
    }
}
