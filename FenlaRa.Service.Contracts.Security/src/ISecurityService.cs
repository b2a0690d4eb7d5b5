/*
 * Declares the WCF service contract for user, position, role, yard and permission lookups and
 * saves, plus password reset and user search. Every operation takes a single request object and
 * returns a single response object from the imported request/response namespaces. Clients and the
 * service implementation both bind to this interface, so renaming a method or parameter, or
 * changing a type, alters the messages on the wire.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.Security.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    /// <summary>
    /// ServiceContract lets WCF host and proxy this interface, and only members marked
    /// OperationContract are exposed as operations.
    /// </summary>
    [ServiceContract]
    public interface ISecurityService
    {
        /// <summary>
        /// Each operation's WCF name defaults to the method name, so these methods cannot be
        /// overloaded unless a distinct Name is set on the attribute.
        /// </summary>
        [OperationContract]
        IsUserValidResponse IsUserValid(IsUserValidRequest request);

        [OperationContract]
        UserHasValidPinResponse UserHasValidPin(UserHasValidPinRequest request);

        [OperationContract]
        IsUserInRoleResponse IsUserInRole(IsUserInRoleRequest request);

        [OperationContract]
        GetUserEmailResponse GetUserEmail(GetUserEmailRequest request);

        [OperationContract]
        IsUserResponse IsUser(IsUserRequest request);

        [OperationContract]
        GetUsersResponse GetUsers(GetUsersRequest request);

        /// <summary>
        /// GetMobileUsers reuses the GetUsers request and response types, so any change to those
        /// types affects both operations.
        /// </summary>
        [OperationContract]
        GetUsersResponse GetMobileUsers(GetUsersRequest request);

        /// <summary>
        /// WCF serializes the parameter name andRolesRequest as the message part name, so renaming
        /// it breaks clients built against the current contract.
        /// </summary>
        [OperationContract]
        GetUserAndPositionsResponse GetUserAndPositions(GetUserAndPositionsRequest andRolesRequest);

        [OperationContract]
        SaveUserAndPositionsResponse SaveUserAndPositions(SaveUserAndPositionsRequest request);

        [OperationContract]
        GetPositionsResponse GetPositions(GetPositionsRequest request);

        [OperationContract]
        GetPositionAndRolesResponse GetPositionAndRoles(GetPositionAndRolesRequest request);

        [OperationContract]
        SavePositionAndRolesResponse SavePositionAndRoles(SavePositionAndRolesRequest request);

        [OperationContract]
        GetRolesResponse GetRoles(GetRolesRequest request);

        [OperationContract]
        GetRoleAndPositionsResponse GetRoleAndPositions(GetRoleAndPositionsRequest request);

        [OperationContract]
        SaveRoleAndPositionsResponse SaveRoleAndPositions(SaveRoleAndPositionsRequest request);

        [OperationContract]
        GetUserAndPositionsAndYardResponse GetUserAndPositionsAndYard(GetUserAndPositionsAndYardRequest request);

        [OperationContract]
        SaveUserAndPositionsAndYardResponse SaveUserAndPositionsAndYard(SaveUserAndPositionsAndYardRequest request);

        [OperationContract]
        GetRolesPermissionResponse GetRolesPermission(GetRolesPermissionRequest request);

        [OperationContract]
        GetRolePermissionResponse GetRolePermission(GetRolePermissionRequest request);

        [OperationContract]
        GetRolesPositionPermissionResponse GetRolesPositionPermission(GetRolesPositionPermissionRequest request);
   
        [OperationContract]
        GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request);

        [OperationContract]
        ResetUserPasswordResponse ResetUserPassword(ResetUserPasswordRequest request);

        [OperationContract]
        GetUserSealResponse GetUserSeal(GetUserSealRequest request);

        /// <summary>
        /// The fully qualified names tie these types to the Security namespace even though
        /// BackOffice namespaces are also imported.
        /// </summary>
        [OperationContract]
        FenlaRa.Service.Contracts.Security.RequestAndResponse.GetUserListByIdsResponse GetUserListByIds(FenlaRa.Service.Contracts.Security.RequestAndResponse.GetUserListByIdsRequest request);

        [OperationContract]
        SearchUsersResponse SearchUsers(SearchUsersRequest request);

        /// <summary>
        /// Get the search auto complete suggestions
        /// </summary>
        [OperationContract]
        FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AutoCompleteSuggestionsResponse GetUserAutoCompleteSuggestions(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AutoCompleteSuggestionsRequest request);

        /// <summary>
        /// The fully qualified names tie these types to the BackOffice User namespace.
        /// </summary>
        [OperationContract]
        FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.GetUserRoleCollectionResponse GetUserRoleCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.GetUserRoleCollectionRequest request);
    }
}
