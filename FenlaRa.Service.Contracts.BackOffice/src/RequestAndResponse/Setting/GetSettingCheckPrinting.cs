/*
 * Fetches check-printing settings for one SettingId. The response,
 * GetResponse<SettingCheckPrintingInformation>, declares nothing itself and relies on the generic
 * base to carry the record.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    public class GetSettingCheckPrintingRequest : BaseRequest
    {
        #region Public Constructors

        public GetSettingCheckPrintingRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Optional data member with no constructor default, so an unset value is default(Guid)
        /// rather than a chosen sentinel.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid SettingId { get; set; }

        #endregion Public Properties
    }

    public class GetSettingCheckPrintingResponse : GetResponse<SettingCheckPrintingInformation>
    {
        #region Public Constructors

        public GetSettingCheckPrintingResponse()
        {
        }

        #endregion Public Constructors
    }
}
