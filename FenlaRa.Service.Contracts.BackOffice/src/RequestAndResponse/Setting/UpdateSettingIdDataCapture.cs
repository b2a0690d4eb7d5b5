/*
 * Update request typed as UpdateRequest<SettingIdDataCaptureInformation>, adding the SettingId
 * Guid of the owning setting. The response carries no members.
 */
using System;

using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    /// <summary>
    /// SettingId holds Guid.Empty until it is assigned.
    /// </summary>
    public class UpdateSettingIdDataCaptureRequest : UpdateRequest<SettingIdDataCaptureInformation>
    {
        #region public DataContracts
        
        /// <summary>
        /// SettingId 
        /// </summary>
        public Guid SettingId { get; set; }
        
        #endregion
    }

    public class UpdateSettingIdDataCaptureResponse : BaseResponse
    {
    }
}
