/*
 * Request that updates many checking account settings in one call, each entry a
 * SettingCheckingAccountInformation. The constructor starts Collection as an empty List, so a
 * request sent without entries carries an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.LocalComputerSettings;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings
{
    public class UpdateSettingsCheckingAccountCollectionRequest : BaseRequest
    {
        #region
        public UpdateSettingsCheckingAccountCollectionRequest()
        {
            Collection = new List<SettingCheckingAccountInformation>();            
        }
        #endregion

        #region
        [DataMember]
        public List<SettingCheckingAccountInformation> Collection { get; set; }   
        #endregion
    }
}
