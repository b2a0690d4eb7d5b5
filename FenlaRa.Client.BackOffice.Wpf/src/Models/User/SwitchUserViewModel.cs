/*
 * Handles switching the active user by name and password. Login requires both fields, checks the
 * credentials on a worker through the service, and on success closes the view, records the user id
 * and name on FenlaRaPrincipal, and appends the name to the main window's title. On failure it
 * shows the service's reason and clears the password. The Unlock action closes this view and opens
 * the User/Unlock view, whose own Switch user action leads back here.
 */
using System;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    public class SwitchUserViewModel : ViewModel
    {
        #region Public Properties
        public string Password { get; set; }

        public string UserName { get; set; }

        #endregion

        #region Constructor

        public SwitchUserViewModel()
        {
            // Login is the default action.
            Actions.Add(new ViewAction("Login", actionHandler: Login) { IsDefault = true });
            Actions.Add(new ViewAction("Unlock", actionHandler: (a, o) => Unlock()));
        }

        #endregion

        #region Service Calls

        /// <summary>
        /// Falls back to PopulateNullResponse when the call returns null or a different response
        /// type.
        /// </summary>
        private static IsUserValidResponse IsUserValid(IsUserValidRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call(service => service.IsUserValid(request)) as IsUserValidResponse;
            return response ?? ServiceHelper.PopulateNullResponse<IsUserValidResponse>();
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Finds the first open window whose title starts with the fixed prefix, compared
        /// case-insensitively, and appends the current user name to that title. The break means
        /// only one window is changed.
        /// </summary>
        private void DisplayUserNameInTitleBar()
        {
            foreach (var window in Application.Current.Windows)
            {
                if (((Window)window).Title.StartsWith("CYLERIA FMS",StringComparison.InvariantCultureIgnoreCase))
                {
                    ((Window)window).Title = ((Window) window).Title + " " + FenlaRaPrincipal.CurrentUserName;
                    break;
                }
            }
        }
        private void Login(IViewAction action, object parameter)
        {
            // Null and empty values are both rejected before any service call is made.
            if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
            {
                MessageBoxHelper.Show("User name and password are required.", "Invalid Login",
                    MessageBoxButtons.Ok, MessageBoxImages.Warning);
                return;
            }

            // store username ahead of asynchronous call (cache might be altered by user e.g. by logging off while waiting for login call)
            var userName = UserName;
            var password = Password;
            AsyncWorker.Execute(() => IsUserValid(new IsUserValidRequest { UserName = userName, Password = password }), response =>
            {
                if (!response.Success)
                {
                    MessageBoxHelper.Show(response.FailureInformation, "Invalid User Name or Password",
                        MessageBoxButtons.Ok, MessageBoxImages.Warning);
                    // The auto-property raises no change notification itself, so NotifyChanged is
                    // called to let the bound box show the cleared password.
                    Password = String.Empty;
                    NotifyChanged("Password");
                }
                else
                {
                    // The view closes before the principal is updated. The name stored is the
                    // captured userName, not the current property value.
                    Controller.CloseViewForModel(this);

                    //Set User Name
                    FenlaRaPrincipal.CurrentUserId = response.UserId;
                    FenlaRaPrincipal.CurrentUserName = userName;

                    DisplayUserNameInTitleBar();
                }
            }, this, status: ModelStatus.Busy);
        }

        /// <summary>
        /// Closes this view before opening the User/Unlock view, so the two views are never open
        /// together.
        /// </summary>
        private void Unlock()
        {
            Controller.CloseViewForModel(this);
            Controller.Action("User", "Unlock");
        }
        #endregion
    }
}
