/*
 * Parameterless request paired with GetCollectionResponse<UserRoleInformation>, whose item type
 * comes from the security contracts. Neither class adds members.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User
{
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
    using FenlaRa.Service.Contracts.Security.Information;

    public class GetUserRoleCollectionRequest : BaseRequest
    {
        #region Public Constructors

        public GetUserRoleCollectionRequest()
        {
        }

        #endregion Public Constructors
    }

    public class GetUserRoleCollectionResponse : GetCollectionResponse<UserRoleInformation>
    {
        #region Public Constructors

        public GetUserRoleCollectionResponse()
        {
        }

        #endregion Public Constructors
    }
}
