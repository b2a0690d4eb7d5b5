/*
 * Returns the value found by code. Its only member is an optional data member that the constructor
 * leaves null.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue
{
    using System.Runtime.Serialization;

    public class GetUserDefinedListValueByCodeResponse : BaseResponse
    {
        #region Public Constructors

        public GetUserDefinedListValueByCodeResponse()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Null unless a handler assigns it, so callers need to check it before use.
        /// </summary>
        [DataMember]
        public UserDefinedListValueInformation UserDefinedListValue { get; set; }

        #endregion Public Properties
    }
}
