/*
 * Fetches customer-search settings for one SettingId. The response is
 * GetResponse<SettingCustomerSearchInformation>, whose generic base holds the returned record, and
 * neither class adds behavior.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    public class GetSettingCustomerSearchRequest : BaseRequest
    {
        #region Public Constructors

        public GetSettingCustomerSearchRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Left at default(Guid) unless set, because the constructor assigns nothing and the member
        /// is not marked required.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid SettingId { get; set; }

        #endregion Public Properties
    }

    public class GetSettingCustomerSearchResponse : GetResponse<SettingCustomerSearchInformation>
    {
        #region Public Constructors

        public GetSettingCustomerSearchResponse()
        {
        }

        #endregion Public Constructors
    }
}
