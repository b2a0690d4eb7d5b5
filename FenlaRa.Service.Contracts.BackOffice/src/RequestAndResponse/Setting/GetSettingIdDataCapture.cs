/*
 * Fetches the ID data capture settings for one SettingId. The response inherits a single
 * Information member of that settings type, which is null until it is set.
 */
using System;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    /// <summary>
    /// An unset SettingId is sent as Guid.Empty.
    /// </summary>
    public class GetSettingIdDataCaptureRequest : BaseRequest
    {
        #region public DataContracts
        
        /// <summary>
        /// SettingId 
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }
        
        #endregion
    }

    public class GetSettingIdDataCaptureResponse : GetResponse<SettingIdDataCaptureInformation>
    {
        public GetSettingIdDataCaptureResponse()
        {

        }
    }
}
