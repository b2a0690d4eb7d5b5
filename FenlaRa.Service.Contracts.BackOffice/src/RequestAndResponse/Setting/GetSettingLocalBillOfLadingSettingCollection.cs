/*
 * Fetches the local bill-of-lading settings tied to one SettingId. The response returns them
 * through the inherited collection, which starts empty rather than null.
 */
using System;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    public class GetSettingLocalBillOfLadingSettingCollectionRequest : BaseRequest
    {
        #region public DataContracts

        /// <summary>
        /// SettingId 
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }

        #endregion
    }

    /// <summary>
    /// Because the base constructor creates the collection, this empty constructor still leaves
    /// InformationCollection non-null.
    /// </summary>
    public class GetSettingLocalBillOfLadingSettingCollectionResponse : GetCollectionResponse<SettingLocalBillOfLadingSettingInformation>
    {
        public GetSettingLocalBillOfLadingSettingCollectionResponse()
        {

        }
    }
}
