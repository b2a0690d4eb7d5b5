/*
 * Removes the setting record named by SettingId. The response adds nothing to its base.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{

    /// <summary>
    /// If SettingId is never assigned, the request names Guid.Empty.
    /// </summary>
    public class RemoveSettingRequest : BaseRequest
    {
        #region public DataContracts
        
        /// <summary>
        /// SettingId 
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }
        
        #endregion
    }

    public class RemoveSettingResponse : BaseResponse
    {

    }
}
