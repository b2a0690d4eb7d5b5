/*
 * Sends ACH transfer settings to be saved in AchTransferSettingsInformation, which the constructor
 * creates so a new request never starts with a null settings object.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Ach;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveAchTransferSettingsRequest : BaseRequest
    {

        [DataMember(IsRequired = true)]
        public AchTransferSettingsInformation AchTransferSettingsInformation { get; set; }

        public SaveAchTransferSettingsRequest()
        {
            this.AchTransferSettingsInformation = new AchTransferSettingsInformation();
        }
    }
}
