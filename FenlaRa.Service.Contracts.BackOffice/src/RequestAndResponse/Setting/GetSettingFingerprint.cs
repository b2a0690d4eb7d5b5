/*
 * Fetches fingerprint settings for one SettingId, returned through
 * GetResponse<SettingFingerprintInformation>. Both constructors are empty, so every value starts
 * at its type default.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    public class GetSettingFingerprintRequest : BaseRequest
    {
        #region Public Constructors

        public GetSettingFingerprintRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Unlike SettingId on the other setting requests in this folder, this property has no
        /// DataMember attribute.
        /// </summary>
        public Guid SettingId { get; set; }

        #endregion Public Properties
    }

    public class GetSettingFingerprintResponse : GetResponse<SettingFingerprintInformation>
    {
        #region Public Constructors

        public GetSettingFingerprintResponse()
        {
        }

        #endregion Public Constructors
    }
}
