/*
 * Carries one ApiCustomerUserInformation for an add call. The request derives from no base and has
 * no DataMember attributes, while the response derives from ApiResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User
{
    using FenlaRa.Service.Contracts.BackOffice.Information.User.Api;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Api;

    public class AddApiCustomerUserRequest
    {
        #region Public Constructors

        public AddApiCustomerUserRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The constructor leaves it unset, so it is null until the caller assigns a user.
        /// </summary>
        public ApiCustomerUserInformation User { get; set; }

        #endregion Public Properties
    }

    public class AddApiCustomerUserResponse : ApiResponse
    {
        #region Public Constructors

        public AddApiCustomerUserResponse()
        {
        }

        #endregion Public Constructors
    }
}
