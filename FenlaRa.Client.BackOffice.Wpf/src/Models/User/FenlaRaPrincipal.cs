using System;
using System.Collections.Generic;
using System.Security.Principal;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{

    /// <summary>
    /// This class is our custom security principal
    /// </summary>
    public class FenlaRaPrincipal : IPrincipal
    {
        #region Contructor

        /// <summary>
        /// Constructor for FenlaRaPrincipal
        /// </summary>
        /// <param name="user"> A ScrapDragionUser that has already been authenticated</param>
        public FenlaRaPrincipal(FenlaRaUser user)
        {
            Identity = user;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Provide as a singleton to easily access the current user
        /// </summary>        
        private static Guid _currentUserId;
        /// <summary>
        /// A value set directly wins; otherwise it comes from the application principal, and it is
        /// Guid.Empty if there is none.
        /// </summary>
        public static Guid CurrentUserId
        {
            get
            { 
                if (_currentUserId != Guid.Empty) return _currentUserId;               
                var principal = AppEx.ApplicationPrincipal as FenlaRaPrincipal;
                if (principal == null) return Guid.Empty;
                var user = principal.Identity as FenlaRaUser;
                return user == null ? Guid.Empty : user.UserId;
            }
            set { _currentUserId = value;}
        }

        private static string _currentUsername;
        /// <summary>
        /// Same lookup order as CurrentUserId; an empty cached name falls back to the principal's
        /// identity.
        /// </summary>
        public static string CurrentUserName
        {
            get
            {
                if (!string.IsNullOrEmpty(_currentUsername)) return _currentUsername;
                var principal = AppEx.ApplicationPrincipal as FenlaRaPrincipal;
                if (principal == null) return string.Empty;
                var user = principal.Identity as FenlaRaUser;
                return user == null ? string.Empty : user.Name;
            }
            set { _currentUsername = value; }
        }

        private static bool _isCorporateUser;
        /// <summary>
        /// Unlike the other two, the stored flag is returned only while a FenlaRaPrincipal with a
        /// FenlaRaUser identity is set; otherwise it is false.
        /// </summary>
        public static bool IsCorporateUser
        {
            get
            {
                var principal = AppEx.ApplicationPrincipal as FenlaRaPrincipal;
                if (principal == null) return false;
                var user = principal.Identity as FenlaRaUser;
                return user != null ? _isCorporateUser : false;
            }
            set
            {
                _isCorporateUser = value;
            }
        }

        /// <summary>
        /// Property to hold the user's role collection
        /// </summary>        
        private readonly Dictionary<string, bool> _checkedRoles = new Dictionary<string, bool>();

        #endregion

        #region Methods

        /// <summary>
        /// Interface definition for the IPrincipal interface        
        /// </summary>
        /// <param name="role">role to check</param>
        /// <returns>true if the user exists in the collection of roles</returns>
        public bool IsInRole(string role)
        {
            // Answers are cached for each role for the life of this principal, so a role change on
            // the server is not seen until a new principal is created.
            var success = false;
            lock (_checkedRoles)
            {
                // The lock is released during the service call, so two threads may both query the
                // same role; the second write simply overwrites the first.
                if(_checkedRoles.ContainsKey(role))return _checkedRoles[role];
            }

            // The request uses the static CurrentUserId rather than this principal's identity, and
            // a failed or null response counts as not in role.
            if(IsUserInRole(new IsUserInRoleRequest() {UserId = FenlaRaPrincipal.CurrentUserId, Role = role}).Success) success = true;

            lock (_checkedRoles)
            {            
                if(_checkedRoles.ContainsKey(role)) _checkedRoles[role] = success;
                else _checkedRoles.Add(role, success);
            }
            return success;
        }

        private static IsUserInRoleResponse IsUserInRole(IsUserInRoleRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(service => service.IsUserInRole(request)) as IsUserInRoleResponse;

            if (response == null) response = ServiceHelper.PopulateNullResponse<IsUserInRoleResponse>();
            return response;
        }
        #endregion


        #region Implementation of IPrincipal

        /// <summary>
        /// Implementation of IPrincipal that returns the current user's Identity
        /// </summary>
        public IIdentity Identity { get; private set; }


        #endregion
    }

}
