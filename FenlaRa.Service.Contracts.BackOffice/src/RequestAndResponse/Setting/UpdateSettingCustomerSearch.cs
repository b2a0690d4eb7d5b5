/*
 * Updates customer search settings. The request is typed as
 * UpdateRequest<SettingCustomerSearchInformation> and adds a SettingId data member. The response
 * is empty.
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
    public class UpdateSettingCustomerSearchRequest : UpdateRequest<SettingCustomerSearchInformation>
    {
        #region public DataContracts
        /// <summary>
        /// SettingId 
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }

        #endregion
    }

    public class UpdateSettingCustomerSearchResponse : BaseResponse
    {
    }
}
