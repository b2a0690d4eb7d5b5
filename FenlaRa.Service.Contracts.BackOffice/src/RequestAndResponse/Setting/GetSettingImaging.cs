/*
 * Fetches the imaging settings for one SettingId. The response inherits a single Information
 * member typed as imaging settings, which is null until it is filled.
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
    public class GetSettingImagingRequest : BaseRequest
    {
        #region public DataContracts
        
        /// <summary>
        /// SettingId 
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }
        
        #endregion
    }

    public class GetSettingImagingResponse : GetResponse<SettingImagingInformation>
    {
        public GetSettingImagingResponse()
        {

        }
    }
}
