/*
 * Request that updates one checking account setting. It has the same shape as the add request:
 * both hold a pre-created SettingCheckingAccountInformation in Information, so a caller can fill
 * its fields without creating it first.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.LocalComputerSettings;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings
{
    public class UpdateSettingsCheckingAccountRequest : BaseRequest
    {
        #region
        public UpdateSettingsCheckingAccountRequest()
        {
            this.Information = new SettingCheckingAccountInformation();                   
        }
        #endregion

        #region
        [DataMember]
        public SettingCheckingAccountInformation Information { get; set; }
        #endregion
    }
}
