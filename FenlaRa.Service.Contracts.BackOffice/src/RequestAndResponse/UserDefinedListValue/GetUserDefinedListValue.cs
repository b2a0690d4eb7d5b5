/*
 * Fetches one user-defined list value by Guid. The response returns it as a
 * UserDefinedListValueInformation record, and both members are required data members.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue
{
    using System;
    using System.Runtime.Serialization;

    public class GetUserDefinedListValueRequest : BaseRequest
    {
        #region Public Constructors

        public GetUserDefinedListValueRequest()
        {
            // Guid.Empty until assigned, so an unfilled request names no value.
            Id = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        #endregion Public Properties
    }

    public class GetUserDefinedListValueResponse : BaseResponse
    {
        #region Public Constructors

        public GetUserDefinedListValueResponse()
        {
            // Created empty so the result property is non-null when the response is built in code,
            // unlike GetUserDefinedListValueByCodeResponse, whose result starts null.
            UserDefinedListValueInformation = new UserDefinedListValueInformation();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public UserDefinedListValueInformation UserDefinedListValueInformation { get; set; }

        #endregion Public Properties
    }
}
