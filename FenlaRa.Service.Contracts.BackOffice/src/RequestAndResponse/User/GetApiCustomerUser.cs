/*
 * Sends a UserId and returns an ApiCustomerUserInformation through a response derived from
 * ApiResponse. Neither class derives from BaseRequest or BaseResponse, and neither carries
 * DataMember attributes.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice.Information.User.Api;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Api;

    public class GetApiCustomerUserRequest
    {
        #region Public Constructors

        public GetApiCustomerUserRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Left at default(Guid) because the constructor assigns nothing.
        /// </summary>
        public Guid UserId { get; set; }

        #endregion Public Properties
    }

    public class GetApiCustomerUserResponse : ApiResponse
    {
        #region Public Constructors

        public GetApiCustomerUserResponse()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Null until a handler sets it, so callers need to check it before reading fields.
        /// </summary>
        public ApiCustomerUserInformation Information { get; set; }

        #endregion Public Properties
    }
}
