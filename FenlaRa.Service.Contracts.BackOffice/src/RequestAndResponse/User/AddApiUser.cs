/*
 * Carries one ApiUserInformation for an add call. The request has no base class and the response
 * adds nothing to ApiResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User
{
    using FenlaRa.Service.Contracts.BackOffice.Information.User.Api;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Api;

    public class AddApiUserRequest
    {
        #region Public Constructors

        public AddApiUserRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Null until assigned, because the constructor does not create a default record.
        /// </summary>
        public ApiUserInformation User { get; set; }

        #endregion Public Properties
    }

    public class AddApiUserResponse : ApiResponse
    {
        #region Public Constructors

        public AddApiUserResponse()
        {
        }

        #endregion Public Constructors
    }
}
