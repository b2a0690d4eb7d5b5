using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    #region Class: OverrideViewModel
    /// <summary>
    /// Override view model
    /// </summary>
    public class OverrideViewModel : CODE.Framework.Wpf.Mvvm.ViewModel, Classes.IViewModelExtended
    {
        /// <summary>
        /// Backing flag for both visibility properties; it is only ever set to true, so once
        /// granted it stays granted for this instance.
        /// </summary>
        private bool _hasPermission;

        #region Constructor: OverrideViewModel(Service.Contracts.BackOffice.RoleType roleType)
        /// <summary>
        /// Create a new override view model for the given role
        /// </summary>
        public OverrideViewModel(Service.Contracts.BackOffice.RoleType roleType)
        {
            // Shows the enum name with underscores turned into spaces, e.g. Yard_Manager becomes
            // "Yard Manager".
            PermissionDisplay = roleType.ToString().Replace('_', ' ');
            // Exposed separately from Actions so the view can bind a check button that leaves the
            // dialog open.
            CheckPermission = new CODE.Framework.Wpf.Mvvm.ViewAction("Check Permission", false, (a, o) => LoadRolesPermissions(roleType));
            // Passing true closes the view after any successful response, even when the role is
            // not held; callers must read Permission.
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Override", false, (a, o) => LoadRolesPermissions(roleType, true)));
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Cancel", false, (a, o) => this.Cancel(null)));
        }
        #endregion

        #region Property: IsCancel
        /// <summary>
        /// Gets or sets a value indicating whether this instance is cancel.
        /// </summary>
        /// <value><c>true</c> if this instance is cancel; otherwise, <c>false</c>.</value>
        public bool IsCancel { get; set; }
        #endregion

        #region Property: CheckPermission
        /// <summary>
        /// Gets or sets the check permission.
        /// </summary>
        /// <value>The check permission.</value>
        public CODE.Framework.Wpf.Mvvm.ViewAction CheckPermission { get; set; }
        #endregion

        #region Property: Permission
        /// <summary>
        /// Gets or sets a value indicating whether [permission].
        /// </summary>
        /// <value><c>true</c> if [permission]; otherwise, <c>false</c>.</value>
        public bool Permission { get; set; }
        #endregion

        #region Property: UserName
        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName { get; set; }
        #endregion

        #region Property: Password
        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password { get; set; }
        #endregion

        #region Property: PermissionDisplay
        /// <summary>
        /// Role display
        /// </summary>
        /// <value>The permission display.</value>
        public string PermissionDisplay { get; set; }
        #endregion


        #region Property: HasPermissionVisibility
        /// <summary>
        /// Returns visibility of controlled requiring permission
        /// </summary>
        /// <value>Returns visibility of controlled invalid</value>
        public System.Windows.Visibility HasPermissionVisibility
        {
            get
            {
                if (_hasPermission)
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }
        #endregion

        #region Property: NoPermissionVisibility
        /// <summary>
        /// Returns visibility of controlled requiring no permission
        /// </summary>
        /// <value>Returns visibility of controlled invalid</value>
        public System.Windows.Visibility NoPermissionVisibility
        {
            get
            {
                if (_hasPermission)
                    return System.Windows.Visibility.Collapsed;
                else
                    return System.Windows.Visibility.Visible;
            }
        }
        #endregion

        #region Method: LoadRolesPermissions(RoleType roleType, bool withclose = false)
        /// <summary>
        /// Loads the roles permissions.
        /// </summary>
        /// <param name="roleType">Role to check</param>
        /// <param name="withclose">If true, close</param>
        public void LoadRolesPermissions(FenlaRa.Service.Contracts.BackOffice.RoleType roleType, bool withclose = false)
        {
            // Both fields are required before any service call is made.
            if (System.String.IsNullOrEmpty(UserName) || System.String.IsNullOrEmpty(Password))
            {
                Classes.Helpers.MessageBoxHelper.Show("User name and password are required.", "Invalid Login", CODE.Framework.Wpf.Mvvm.MessageBoxButtons.Ok, CODE.Framework.Wpf.Mvvm.MessageBoxImages.Error);
                return;
            }
            // Copied into locals so the background call uses the values as they were when the
            // check started.
            var userName = UserName;
            var password = Password;
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(() =>
                        {
                            return GetRolePermission(new FenlaRa.Service.Contracts.Security.GetRolePermissionRequest
                            {
                                UseLogin = true,
                                UserName = userName,
                                Password = password,
                                YardId = Classes.YardOptions.YardId,
                                RoleIdentifier = (int)roleType
                            });

                        }, (response) =>
                        {
                            if (response.Success)
                            {
                                // Permission mirrors the latest answer and can return to false,
                                // unlike _hasPermission.
                                Permission = response.HasRolePermission;
                                if (response.HasRolePermission)
                                    _hasPermission = true;
                                // The visibility properties are computed, so both must be
                                // announced by name for bindings to refresh.
                                NotifyChanged("HasPermissionVisibility");
                                NotifyChanged("NoPermissionVisibility");
                                if (withclose)
                                {
                                    CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
                                }
                            }
                            else
                                Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                        }, this);
        }

        private static FenlaRa.Service.Contracts.Security.GetRolePermissionResponse GetRolePermission(FenlaRa.Service.Contracts.Security.GetRolePermissionRequest request)
        {
            var result = new Classes.ServiceHelper().Call<Service.Contracts.Security.ISecurityService>((service) => service.GetRolePermission(request)) as Service.Contracts.Security.GetRolePermissionResponse;
            if (result == null)
                result = Classes.ServiceHelper.PopulateNullResponse<Service.Contracts.Security.GetRolePermissionResponse>();
            return result;
        }
        #endregion
    }
    #endregion
}
