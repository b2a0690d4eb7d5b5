using System;
using System.Security.Principal;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    /// <summary>
    /// Our implementation of IIdentity
    /// </summary>
    public class FenlaRaUser : IIdentity
    {
        /// <summary>
        /// Constructor collects the username and the authentication type
        /// </summary>
        /// <param name="username">Username</param>
        /// <param name="id">the user's database ID</param>
        public FenlaRaUser(string username, Guid id)
        {
            // The identity is always marked authenticated; this type is created only after the
            // service accepted the credentials.
            Name = username;
            UserId = id;
            // The fixed "Custom" value marks sign-in through this application's own service rather
            // than Windows authentication.
            AuthenticationType = "Custom";
            IsAuthenticated = true;
        }

        #region Implementation of IIdentity

        /// <summary>
        /// Custom extenstion that provides the user's database Uid        
        /// </summary>
        public Guid UserId { get; set; }
        /// <summary>
        /// Gets the type of authentication used.
        /// </summary>
        /// <returns>
        /// The type of authentication used to identify the user.
        /// </returns>
        /// <PermissionSet>
        ///   <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode" />
        /// </PermissionSet>
        public string AuthenticationType { get; private set; }


        /// <summary>
        /// Gets a value that indicates whether the user has been authenticated.
        /// </summary>
        /// <returns>
        /// true if the user was authenticated; otherwise, false.
        /// </returns>
        /// <PermissionSet>
        ///   <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode" />
        /// </PermissionSet>
        public bool IsAuthenticated { get; private set; }

        /// <summary>
        /// Gets the name of the current user.
        /// </summary>
        /// <returns>The name of the user on whose behalf the code is running.</returns>
        public string Name { get; private set; }

        #endregion
    }
}
