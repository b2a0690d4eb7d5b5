/*
 * Sends one user identifier and returns a UserInformation record. Both members are required data
 * members with non-null defaults set in the constructors.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.User;

    public class GetUserRequest : BaseRequest
    {
        #region Public Constructors

        public GetUserRequest()
        {
            // Guid.Empty is the unset value, and the request stays at it until a caller assigns a
            // real identifier.
            UserId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        #endregion Public Properties
    }

    public class GetUserResponse : BaseResponse
    {
        #region Public Constructors

        public GetUserResponse()
        {
            // Created empty so the response never holds a null User when built in code. A handler
            // can fill it in place or replace it.
            User = new UserInformation();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public UserInformation User { get; set; }

        #endregion Public Properties
    }
}
