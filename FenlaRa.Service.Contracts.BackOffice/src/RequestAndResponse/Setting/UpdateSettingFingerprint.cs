/*
 * Updates fingerprint settings. The request is typed as
 * UpdateRequest<SettingFingerprintInformation> and adds the owning SettingId as a data member. The
 * response adds nothing.
 */
using System;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{

    /// <summary>
    /// An unassigned SettingId is sent as Guid.Empty.
    /// </summary>
    public class UpdateSettingFingerprintRequest : UpdateRequest<SettingFingerprintInformation>
    {
        #region public DataContracts
        
        /// <summary>
        /// SettingId 
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }
        
        #endregion
    }

    public class UpdateSettingFingerprintResponse : BaseResponse
    {
    }
}
