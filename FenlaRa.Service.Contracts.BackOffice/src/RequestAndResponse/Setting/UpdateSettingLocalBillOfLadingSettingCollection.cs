/*
 * Sends a list of local bill-of-lading settings for one SettingId, derived straight from
 * BaseRequest. The response is empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information.Settings;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    public class UpdateSettingLocalBillOfLadingSettingCollectionRequest : BaseRequest
    {
        #region public DataContracts

        [DataMember]
        public Guid SettingId { get; set; }

        /// <summary>
        /// This list has no initializer or constructor, so it is null unless the caller assigns
        /// one.
        /// </summary>
        [DataMember]
        public List<SettingLocalBillOfLadingSettingInformation> SettingLocalBillOfLadingSettingCollection { get; set; }

        #endregion
    }

    public class UpdateSettingLocalBillOfLadingSettingCollectionResponse : BaseResponse
    {
    }
}
