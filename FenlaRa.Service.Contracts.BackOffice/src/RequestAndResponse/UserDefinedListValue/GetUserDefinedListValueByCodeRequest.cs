/*
 * Looks up a user-defined list value by a Code string together with a UserDefinedType. The paired
 * response lives in GetUserDefinedListValueByCodeResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue
{
    using System.Runtime.Serialization;

    public class GetUserDefinedListValueByCodeRequest : BaseRequest
    {
        #region Public Constructors

        public GetUserDefinedListValueByCodeRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The constructor sets nothing, so Code starts null rather than empty.
        /// </summary>
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public UserDefinedType UserDefinedType { get; set; }

        #endregion Public Properties
    }
}
