/*
 * Unlocks a locked session with a password or PIN alone. Login rejects an empty password and asks
 * the service on a worker whether the PIN is valid. On success it closes the view, takes the user
 * id and name from the response into FenlaRaPrincipal, updates the main window title, and reopens
 * the screen recorded for that user in LockScreenDetails. On failure it shows the reason and
 * clears the password. The Switch user action closes this view and opens User/SwitchUser instead.
 */
using System;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    public class UnlockViewModel : ViewModel
    {
        #region Public Properties
        public string Password { get; set; }
        #endregion

        #region Constructor

        public UnlockViewModel()
        {
            // The Unlock button is handled by Login and is the default action.
            Actions.Add(new ViewAction("Unlock", actionHandler: Login) { IsDefault = true });
            Actions.Add(new ViewAction("Switch user", actionHandler: (a, o) => SwitchUSer()));
        }

        #endregion

        #region Service Calls

        /// <summary>
        /// Falls back to PopulateNullResponse when the call returns null or a different response
        /// type.
        /// </summary>
        private static UserHasValidPinResponse UserHasValidPin(UserHasValidPinRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call(service => service.UserHasValidPin(request)) as UserHasValidPinResponse;
            return response ?? ServiceHelper.PopulateNullResponse<UserHasValidPinResponse>();
        }

        #endregion

        #region Utilities
        /// <summary>
        /// Appends the current user name to the first window whose title starts with the fixed
        /// prefix, then stops.
        /// </summary>
        private void DisplayUserNameInTitleBar()
        {
            foreach (var window in Application.Current.Windows)
            {
                if (((Window)window).Title.StartsWith("CYLERIA FMS", StringComparison.InvariantCultureIgnoreCase))
                {
                    ((Window)window).Title = ((Window)window).Title + " " + FenlaRaPrincipal.CurrentUserName;
                    break;
                }
            }
        }

        private void Login(IViewAction action, object parameter)
        {
            // Only the password is checked, since this view has no user name field.
            if (string.IsNullOrEmpty(Password) )
            {
                MessageBoxHelper.Show("User name and password are required.", "Invalid Login",
                    MessageBoxButtons.Ok, MessageBoxImages.Warning);
                return;
            }

            // store password ahead of asynchronous call (cache might be altered by user while waiting for the call)
            var password = Password;
            // Only the password is sent. The response carries the UserId and UserName that
            // identify the user.
            AsyncWorker.Execute(() => UserHasValidPin(new UserHasValidPinRequest { Password = password }), response =>
            {
                if (!response.Success)
                {
                    MessageBoxHelper.Show(response.FailureInformation, "Invalid Pin ",
                        MessageBoxButtons.Ok, MessageBoxImages.Warning);
                    // Clears the rejected password and notifies the binding so the box empties.
                    Password = String.Empty;
                    NotifyChanged("Password");
                }
                else
                {
                    Controller.CloseViewForModel(this);

                    //Set User Name
                    FenlaRaPrincipal.CurrentUserId = response.UserId;
                    // Unlike SwitchUserViewModel, the name comes from the response rather than
                    // from user input.
                    FenlaRaPrincipal.CurrentUserName = response.UserName;

                    DisplayUserNameInTitleBar();

                    // Takes the first locked-screen entry with the same UserId. If there is no
                    // match, nothing is reopened and the user is left with the view closed.
                    var userForLockedView = LockScreenDetails.LockedScreenUserList.FirstOrDefault(x => x.UserId == response.UserId);

                    if (userForLockedView != null)
                    {
                        Controller.Action(userForLockedView.ViewName, userForLockedView.ViewModelName);
                    }
                }
            }, this, status: ModelStatus.Busy);
        }

        /// <summary>
        /// Mirrors the Unlock action in SwitchUserViewModel by closing this view and opening
        /// User/SwitchUser.
        /// </summary>
        private void SwitchUSer()
        {
            Controller.CloseViewForModel(this);
            Controller.Action("User", "SwitchUser");
        }

        #endregion
    }
}
