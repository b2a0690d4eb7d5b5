/*
 * Request only, with no paired response type declared alongside it. It carries one optional
 * SettingId, which starts at default(Guid) because the constructor assigns nothing.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice.Information.Form;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    public class GetSettingFormSettingCollectionRequest : BaseRequest
    {
        #region Public Constructors

        public GetSettingFormSettingCollectionRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid SettingId { get; set; }

        #endregion Public Properties
    }
}
