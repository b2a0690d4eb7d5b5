/*
 * Sends one SettingId for copying and receives another SettingId back. The two properties belong
 * to different objects, and neither constructor assigns them, so each starts at default(Guid).
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    using System;

    public class CopySettingRequest : BaseRequest
    {
        #region Public Constructors

        public CopySettingRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid SettingId { get; set; }

        #endregion Public Properties
    }

    public class CopySettingResponse : BaseResponse
    {
        #region Public Constructors

        public CopySettingResponse()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Read after the call, this holds whatever the handler set, or default(Guid) if it set
        /// nothing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid SettingId { get; set; }

        #endregion Public Properties
    }
}
