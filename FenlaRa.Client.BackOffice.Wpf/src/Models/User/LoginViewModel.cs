/*
 * Drives the login dialog. The Login action checks that both fields are filled and validates the
 * credentials against the security service on a background worker. On success it builds a
 * FenlaRaPrincipal, stores the user id and name as static values and installs the principal in
 * AppEx. After closing the view it appends the user name to the main window title, picks or loads
 * yard options, configures signature and fingerprint devices, and may open What's New. A failed
 * validation clears the password and leaves the dialog open.
 */
using System.Linq;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Devices;
using FenlaRa.Service.Contracts.Security;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    public class LoginViewModel : ViewModel
    {
        #region Constructor
        
        public LoginViewModel()
        {
            Actions.Add(new ViewAction("Login", false, Login) {IsDefault = true});
            Actions.Add(new ApplicationShutdownViewAction("Cancel"));        
        }

        #endregion

        #region Properties

        public string Password { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// Appends the user name to the first open window whose title starts with the product
        /// prefix, ignoring case, and stops there; calling it twice appends the name twice.
        /// </summary>
        void DisplayUserNameInTitleBar()
        {
            foreach (var window in Application.Current.Windows)
            {
                if (((Window)window).Title.StartsWith("CYLERIA FMS", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    ((Window)window).Title += " " + FenlaRaPrincipal.CurrentUserName;
                    return;
                }
            }
        }

        /// <summary>
        /// A null or mistyped service reply is replaced by the helper's null-response object, so
        /// the callback can read Success without a null check.
        /// </summary>
        private static IsUserValidResponse IsUserValid(IsUserValidRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(service => service.IsUserValid(request)) as IsUserValidResponse;

            if (response == null) response = ServiceHelper.PopulateNullResponse<IsUserValidResponse>();
            return response;
        }

        #endregion

        #region Action Methods
        private void Login(IViewAction action, object parameter)
        {

            if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
            {
                MessageBoxHelper.ShowError("User name and password are required.", "Invalid Login");
                return;
            }

            // These copies are what the background call sends, so edits to the bound fields while
            // the request runs do not change the request.
            var username = UserName;
            var password = Password;
            AsyncWorker.Execute(() => IsUserValid(new IsUserValidRequest { UserName = username, Password = password }),
                                response =>
                                {
                                    if (!response.Success)
                                    {
                                        MessageBoxHelper.ShowExclamation(response.FailureInformation, "Invalid User Name or Password");
                                        // Clearing the password and raising the change
                                        // notification empties the bound password box for the next
                                        // attempt.
                                        Password = string.Empty;
                                        NotifyChanged("Password");
                                    }
                                    else
                                    {
                                        var userPrincipal = new FenlaRaPrincipal(new FenlaRaUser(UserName, response.UserId));
                                        // FenlaRaPrincipal's getters return these stored id and
                                        // name values before consulting AppEx, and IsCorporateUser
                                        // is reset to false for this login.
                                        FenlaRaPrincipal.CurrentUserId = response.UserId;
                                        FenlaRaPrincipal.CurrentUserName = UserName;
                                        FenlaRaPrincipal.IsCorporateUser = false;
                                        AppEx.ApplicationPrincipal = null;
                                        AppEx.ApplicationPrincipal = userPrincipal;
                                        Controller.CloseViewForModel(this);
                                        DisplayUserNameInTitleBar();
                                        InitializeYards();
                                        InitializeWhatsNew();
                                    }
                                }, this);         
        }
        private void InitializeYards()
        {
            YardOptions.LoadYards();
            // With one yard its options load directly; with several the user picks one in the
            // SelectYard view; with none nothing happens.
            if (YardOptions.Yards.Count == 1)
            {
                YardOptions.LoadOptions(YardOptions.Yards[0].Id, true);
            }
            else if(YardOptions.Yards.Count > 0)
            {
                Controller.Action("User", "SelectYard", null, null);
            }
        }

        private void InitializeWhatsNew()
        {
            // An empty Id means the computer settings are not loaded yet, so they are fetched
            // before being read.
            if (ComputerSettings.Id == System.Guid.Empty)
            {
                ComputerSettings.LoadSettings();
            }

            #region Signature Pad / Keypad Setup

            // The USB signature pad is enabled only when it is switched on, no external signature
            // application path is set, and at least one of close, pay or manual signature capture
            // is allowed.
            var signaturePad = ComputerSettings.UsbSignatureEnabled && string.IsNullOrEmpty(ComputerSettings.UsbSignatureApplicationPath) && (ComputerSettings.SignatureAtClose ||
                               ComputerSettings.SignatureAtPay || ComputerSettings.AllowManualSignature);

            var fingerPrint = ComputerSettings.FingerprintScannerInterface == 1 &&
                              (ComputerSettings.FingerprintCaptureAtClose || ComputerSettings.FingerprintCaptureAtPay || ComputerSettings.AllowManualFingerprint);

            DeviceManager.Instance.UsbSignatureEnabled = signaturePad;
            DeviceManager.Instance.UsbFingerPrintEnabled = fingerPrint;

            //if this yard wants to use their Logo on their driver signatures, 
            //retrieve locally stored image and attach to the USB Signature Pad
            if (YardOptions.UseLogoOnReports)
            {
                DeviceManager.Instance.SignaturePadImage = YardOptions.LogoImageForSignaturePad;
            }

            #endregion

            if (ComputerSettings.ShowWhatsNew)
            {                
                // Versions are taken between the database version and the version last recorded
                // for this computer; the view opens only when at least one is returned.
                var versions = VersionHelper.GetVersionsFromRange(VersionHelper.GetDatabaseVersion(), ComputerSettings.WhatsNewVersion);                 
                if (versions.Any()) Controller.Action("User", "WhatsNew", new { versions }, null);             
            }                                           
        }

        #endregion        
    }
}
