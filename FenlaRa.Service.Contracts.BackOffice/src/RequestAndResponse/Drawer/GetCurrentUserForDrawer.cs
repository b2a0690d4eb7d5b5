/*
 * Carries a drawer identifier in and a basic user record back, as a request/response pair built on
 * BaseRequest and BaseResponse. The caller sets DrawerId, and the response's UserInformation
 * starts as an empty BasicUserInformation, so it is not null when first built.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information;

    public class GetCurrentUserForDrawerRequest : BaseRequest
    {
        #region Public Constructors

        public GetCurrentUserForDrawerRequest()
        {
            // Guid.Empty marks the drawer as unset until the caller assigns one.
            DrawerId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid DrawerId { get; set; }

        #endregion Public Properties
    }

    public class GetCurrentUserForDrawerResponse : BaseResponse
    {
        #region Public Constructors

        public GetCurrentUserForDrawerResponse()
        {
            UserInformation = new BasicUserInformation();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public BasicUserInformation UserInformation { get; set; }

        #endregion Public Properties
    }
}
