/*
 * View model for a change-password view. It holds the current, new and confirmation passwords and
 * checks the confirmation both when it is set and when the reset action runs. It then sends old
 * and new passwords to the security service on a background worker through ResetUserPassword. On
 * success it shows a status message naming the current user and closes its own view; on failure it
 * shows the response's failure text.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    public class ResetPasswordViewModel : ViewModel
    {
        public ResetPasswordViewModel()
        {
            Actions.Add(new ViewAction("Reset Password", false, (a, o) => Reset()));
            Actions.Add(new CloseCurrentViewAction(this));
        }

        public string CurrentPassword { get; set; }
        public string NewPassword { get; set; }

        private string _newPasswordConfirm;
        public string NewPasswordConfirm
        {
            get { return _newPasswordConfirm; }
            set
            {
                _newPasswordConfirm = value;
                // The confirmation is compared with NewPassword as it stands at set time; for
                // example, with NewPassword still null, setting "abc" raises the notification and
                // stores "".
                if ( value != NewPassword )
                {
                    Controller.Notification( "Confirm Password must match New Password", "", "" );
                    _newPasswordConfirm = "";
                }
                NotifyChanged( "NewPasswordConfirm" );
            }
        }

        public string UserDisplay
        {
            get { return FenlaRaPrincipal.CurrentUserName; }
        }

        private static ResetUserPasswordResponse ResetUserPassword( ResetUserPasswordRequest request )
        {
            // Falls back to PopulateNullResponse when the service call yields null or a different
            // response type.
            var response = new ServiceHelper().Call<ISecurityService>( x => x.ResetUserPassword( request ) ) as ResetUserPasswordResponse ?? ServiceHelper.PopulateNullResponse<ResetUserPasswordResponse>();
            return response;
        }

        private void Reset()
        {
            if ( NewPassword != NewPasswordConfirm )
            {
                Controller.Notification( "Confirm Password must match New Password", "", "" );
                NewPasswordConfirm = "";
                NotifyChanged( "NewPasswordConfirm" );
                return;
            }

            // Runs only after the confirmation check, so an empty new password is rejected here.
            if ( string.IsNullOrEmpty( CurrentPassword ) || string.IsNullOrEmpty( NewPassword ) )
            {
                MessageBoxHelper.Show( "User name and password are required.", "Invalid Login" );
                return;
            }

            // Values are copied into locals so the background request carries what was entered
            // when the action ran.
            var oldpassword = CurrentPassword;
            var newpassword = NewPassword;
            AsyncWorker.Execute( () => ResetUserPassword(new ResetUserPasswordRequest
            {
                OldPassword = oldpassword, NewPassword=newpassword}), ( ResetUserPasswordResponse response ) =>
            {
                if ( !response.Success )
                {
                    MessageBoxHelper.ShowError( response.FailureInformation );
                    return;
                }

                StatusMessageHelper.Show( "Password successfully reset for " + UserDisplay );
                Controller.CloseViewForModel( this );
            }, this, ModelStatus.Working );
        }
    }
}
