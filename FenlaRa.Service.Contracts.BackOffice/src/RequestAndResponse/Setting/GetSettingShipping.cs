/*
 * Fetches the shipping settings for one SettingId. The response returns them through the inherited
 * Information member, which is null until the service fills it.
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
    public class GetSettingShippingRequest : BaseRequest
    {
        #region public DataContracts
        
        /// <summary>
        /// SettingId 
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }
        
        #endregion
    }

    public class GetSettingShippingResponse : GetResponse<SettingShippingInformation>
    {
        public GetSettingShippingResponse()
        {

        }
    }
}
