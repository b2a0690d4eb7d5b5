/*
 * Request that adds one checking account entry for local computer settings. The constructor puts a
 * new SettingCheckingAccountInformation in Information, so callers can set its fields directly
 * without creating it first.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.LocalComputerSettings;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings
{
    public class AddSettingsCheckingAccountRequest : BaseRequest
    {
        #region
        public AddSettingsCheckingAccountRequest()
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
