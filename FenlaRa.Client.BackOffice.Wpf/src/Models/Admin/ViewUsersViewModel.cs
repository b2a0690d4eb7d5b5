/*
 * Lists users from the security service and offers actions on them, either as the full list or as
 * matches for SearchString. The parameterless constructor adds edit and add actions, each gated by
 * a role permission. The dispatch constructor instead adds an action that opens a
 * dispatch-reminder email for the selected user. Initialize must run before any action is used,
 * because it sets the permission flags and creates Users. Each load runs the service call through
 * AsyncWorker and applies the result in its callback through SetUsers. When the edit or add view
 * closes, ReloadUsers runs again, so the list picks up the changes.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using CODE.Framework.Wpf.Mvvm;
    using global::FenlaRa.Service.Contracts.BackOffice;
    using global::FenlaRa.Service.Contracts.Security;
    using Classes;
    using CODE.Framework.Core.Utilities;

    public class ViewUsersViewModel : SearchViewModel
    {
        private bool _addUserPermission;
        private bool _editUserPermission;
        /// <summary>
        /// Set only by the second constructor. When true, the select list style is used,
        /// GetUsersRequest asks for dispatch users, and SetUsers keeps only dispatch users who are
        /// not disabled.
        /// </summary>
        private readonly bool _dispatchFilter;

        public ViewUsersViewModel() : base(AutoCompleteType.User)
        {
            Initialize();

            LoadActions();
        }

  
        public ViewUsersViewModel(bool dispatchFilter = false) : base(AutoCompleteType.User)
        {
            _dispatchFilter = dispatchFilter;
            // Initialize reads _dispatchFilter to choose the list style, so the field must be
            // assigned before it runs.
            Initialize();

            // Add Actions
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewUsersEditUser), execute: (a, o) =>
            {
                OpenEmail();
            }, isActionAvailable: (a, o) => SelectedUser != null) { IconResource = "CODE.Framework-Icon-Edit" });

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), execute: (a, o) =>
            {
                Controller.CloseViewForModel(this);
            }) { IconResource = "CODE.Framework-Icon-ClosePane" });
        }

        /// <summary>
        /// Does nothing without a selection; otherwise sends the selected Id, with the dispatch
        /// reminder email type, to the Email controller's EditEmailForDispatch action.
        /// </summary>
        private void OpenEmail()
        {
            if (SelectedUser == null)
            {
                return;
            }
            var userId = SelectedUser.Id;

            Controller.Action("Email", "EditEmailForDispatch", new { emailType = EmailType.DispatchReminderReceiveMaterialEmail, userId });
        }

        /// <summary>
        /// EditUser is kept in a property instead of being added to Actions. Its availability reads
        /// _editUserPermission, which Initialize has already set.
        /// </summary>
        private void LoadActions()
        {
            // Add Actions
            EditUser = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), execute: (a, o) =>
            {
                if (SelectedUser == null)
                {
                    return;
                }

                // The result is read synchronously. If the action returns something other than a
                // ViewResult, the cast gives null and no reload is attached.
                var result = Controller.Action("Admin", "EditUser", new { id = SelectedUser.Id }).Result as ViewResult;

                if (result != null)
                {
                    result.ViewClosed += ReloadUsers;
                }

            }, isActionAvailable: (a, o) => _editUserPermission) { IconResource = "CODE.Framework-Icon-Edit" };

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewUsersAddUser), execute: (a, o) =>
            {
                var result = Controller.Action("Admin", "AddUser").Result as ViewResult;

                if (result != null)
                {
                    result.ViewClosed += ReloadUsers;
                }
            }, isActionAvailable: (a, o) => _addUserPermission) { IconResource = "CODE.Framework-Icon-Add" });
            
            // Close
            Actions.Add(new CloseCurrentViewAction(this));
        }

        private void Initialize()
        {
            // FindResource throws if the named style is not among the application's resources.
            ListStyle = _dispatchFilter ? (Style)Application.Current.FindResource("UsersResultListSelect") : (Style)Application.Current.FindResource("UsersResultList");
            LoadRolesPermissions();

            // Setup Collections
            Users = new ObservableCollection<UserViewModel>();
            ShouldHideMultiYard = true;
        }

        public Style ListStyle { get; set; }

        public ViewAction EditUser { get; private set; }

        public UserViewModel SelectedUser
        {
            get
            {
                return _selectedUser;
            }
            set
            {
                _selectedUser = value;
                // Re-evaluates every action's availability, so actions that depend on SelectedUser
                // follow the current selection.
                InvalidateAllActions();
            }
        }
        private UserViewModel _selectedUser;
        public ObservableCollection<UserViewModel> Users { get; set; }

        public void LoadAllUsers()
        {
            // GetUsers runs in the worker. On failure, the callback shows the failure information
            // in an error box and leaves Users unchanged.
            AsyncWorker.Execute(() => GetUsers(new GetUsersRequest { ForDispatch = _dispatchFilter }), response =>
            {
                if (response.Success)
                {
                    SetUsers(response.Users);
                }
                else
                {
                    Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private void SetUsers(IEnumerable<UserListInformation> users)
        {
            if (_dispatchFilter)
            {
                // Example: of a dispatch user who is enabled, a dispatch user who is disabled and
                // a non-dispatch user, only the first is kept.
                users = users.Where(usr => usr.IsDispatchUser && !usr.IsDisabled).ToList();
            }
            
            Users.Clear();
            // Users is replaced by a new collection rather than refilled, and NotifyChanged
            // follows so that bindings can see the new instance.
            Users = users.ConvertToObservableType<UserListInformation, UserViewModel>();
            NotifyChanged();
        }

        private static GetUsersResponse GetUsers(GetUsersRequest request)
        {
            // When the call returns null or another type, a response from PopulateNullResponse is
            // returned instead.
            return new ServiceHelper().Call<ISecurityService>(service => service.GetUsers(request)) as GetUsersResponse ?? ServiceHelper.PopulateNullResponse<GetUsersResponse>();
        }

        public void LoadRolesPermissions()
        {
            _addUserPermission = Helper.LoadRolePermission((int)RoleType.Add_Users);
            _editUserPermission = Helper.LoadRolePermission((int)RoleType.Edit_Users);
        }

        public void ReloadUsers(object sender, ViewResultEventArgs args)
        {
            // A search string that is only whitespace counts as non-empty here. The search then
            // yields an empty list, which leaves Users as it was.
            if (!string.IsNullOrEmpty(SearchString))
            {
                LoadUsers();
            }
            else
            {
                LoadAllUsers();
            }
        }

        internal override void ShowAll()
        {
            LoadAllUsers();
        }

        /// <summary>
        /// Has no effect for this view.
        /// </summary>
        internal override void ShowAllParent()
        {
        }

        internal override void TriggerSearch()
        {
            LoadUsers();
        }

        private void LoadUsers()
        {
            AsyncWorker.Execute(() => SearchUsers(SearchString), response =>
            {
                var usersList = response.ToList();
                // An empty result, including one from a failed call, keeps the current list rather
                // than clearing it.
                if (usersList.Any())
                {
                    SetUsers(usersList);
                }
            }, null);
        }

        private IEnumerable<UserListInformation> SearchUsers(string searchString)
        {
            IEnumerable<UserListInformation> filteredUsers = new List<UserListInformation>();

            // A blank or whitespace-only search string returns the empty list without calling the
            // service.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return filteredUsers;

            var result = SearchUsers(new SearchUsersRequest {SearchString = searchString});

            // On failure, filteredUsers stays the empty list created above.
            if (result.Success)
            {
                filteredUsers = result.Users;
            }

            return filteredUsers;
        }

        private static SearchUsersResponse SearchUsers(SearchUsersRequest request)
        {
            return new ServiceHelper().Call<ISecurityService>(service => service.SearchUsers(request)) as SearchUsersResponse ?? ServiceHelper.PopulateNullResponse<SearchUsersResponse>();
        }
    }
}
