/*
 * Returns one AchTransferSettingsInformation in Settings, which the constructor creates so a new
 * response never starts with a null Settings.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Ach;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetAchTransferSettingsResponse : BaseResponse
    {
        public AchTransferSettingsInformation Settings { get; set; }

        public GetAchTransferSettingsResponse()
        {
            this.Settings = new AchTransferSettingsInformation();
        }
    }
}
