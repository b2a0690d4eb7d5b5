/*
 * Add-setting request that holds only a SettingId, with a response that adds nothing to
 * BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    using System;

    public class AddSettingRequest : BaseRequest
    {
        #region Public Constructors

        public AddSettingRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The constructor assigns nothing, so SettingId stays at default(Guid) until the caller
        /// sets it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid SettingId { get; set; }

        #endregion Public Properties
    }

    public class AddSettingResponse : BaseResponse
    {
        #region Public Constructors

        public AddSettingResponse()
        {
        }

        #endregion Public Constructors
    }
}
