/*
 * Fetches the module settings for one SettingId. The response returns them through the inherited
 * Information member, together with a second Guid of its own.
 */
using System;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    public class GetSettingModulesRequest : BaseRequest
    {
        #region public DataContracts
        
        /// <summary>
        /// SettingId 
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }
        
        #endregion
    }

    public class GetSettingModulesResponse : GetResponse<SettingModulesInformation>
    {
        /// <summary>
        /// A separate data member sent alongside the inherited Information. It holds Guid.Empty
        /// unless the service sets it.
        /// </summary>
        [DataMember]
        public Guid LocalComputerSettingsId { get; set; }

        public GetSettingModulesResponse()
        {

        }
    }
}
