/*
 * Sends the full list of form settings for one SettingId. It derives straight from BaseRequest
 * instead of a generic update base. The response is empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information.Form;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{

    public class UpdateSettingFormSettingCollectionRequest : BaseRequest
    {
        /// <summary>
        /// Starts SettingId at Guid.Empty and the list empty. A caller can append form settings at
        /// once, and sending the request untouched passes an empty collection.
        /// </summary>
        public UpdateSettingFormSettingCollectionRequest()
        {
            SettingId = Guid.Empty;
            InformationCollection = new List<FormSettingInformation>();
        }

        #region public DataContracts

        /// <summary>
        /// SettingId 
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }

        /// <summary>
        /// A List here, while the matching get response exposes
        /// ICollection&lt;FormSettingInformation&gt;.
        /// </summary>
        [DataMember]
        public List<FormSettingInformation> InformationCollection { get; set; }
        #endregion
    }

    public class UpdateSettingFormSettingCollectionResponse : BaseResponse
    {
    }
}
