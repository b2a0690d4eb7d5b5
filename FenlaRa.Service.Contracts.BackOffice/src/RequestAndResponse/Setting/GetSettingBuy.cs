/*
 * Fetches buy settings for one SettingId. The response is GetResponse<SettingBuyInformation>, so
 * the returned record is held by that generic base rather than declared here.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    public class GetSettingBuyRequest : BaseRequest
    {
        #region Public Constructors

        public GetSettingBuyRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Not marked IsRequired and not set in the constructor, so it stays default(Guid) when
        /// neither the caller nor the payload supplies it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid SettingId { get; set; }

        #endregion Public Properties
    }

    public class GetSettingBuyResponse : GetResponse<SettingBuyInformation>
    {
        #region Public Constructors

        public GetSettingBuyResponse()
        {
        }

        #endregion Public Constructors
    }
}
