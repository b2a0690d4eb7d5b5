/*
 * Builds the container submenu. The constructor adds a close action, checks the Sell module
 * license and reads the Container_Maintenance role permission. It then fills MenuCollection with
 * Shipping entries only when that permission is granted. The three load steps share private flags,
 * so LoadRolePermissions must run before LoadActions, which reads _containerEdit. Each menu entry
 * runs a Shipping controller action when clicked, and the popup flag is cleared either by
 * ClosePopupCommand or by an alert reporting that a view opened.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
    public class ContainerMenuViewModel : StandardViewModel
    {
        public ContainerMenuViewModel()
        {
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
            MenuCollection = new ObservableCollection<MenuModel>();
            ViewActionCollection = new ObservableCollection<ViewActionDataModel>();

            // Without a Sell license the view is closed from the message box callback, but the
            // constructor still goes on to load permissions and build the menu.
            LoadModuleLicense();
            LoadRolePermissions();
            LoadActions();

            ClosePopupCommand = new ViewAction(string.Empty, false, (a, o) => IsPopupVisible = false);

        }

        #region Public Properties
        public ViewAction ClosePopupCommand { get; set; }
        public ViewAction GoToCommand { get; set; }
        public string ViewTitle { get { return Classes.Helper.GetTextOptionsText(TextBindingName.SalesAndTransactions); } }

        private bool _isPopupVisible;
        /// <summary>
        /// Raises the change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool IsPopupVisible { get { return _isPopupVisible; } set { _isPopupVisible = value; NotifyChanged("IsPopupVisible"); } }
        public ObservableCollection<MenuModel> MenuCollection { get; set; }
        private string _selectedMenu;
        public string SelectedMenu { get { return _selectedMenu; } set { _selectedMenu = value; NotifyChanged("SelectedMenu"); } }
        public ViewActionDataModel SelectedViewAction { get; set; }
        public ObservableCollection<ViewActionDataModel> ViewActionCollection { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Handles alerts from data models built by GetViewAction. Only ViewOpened is handled, and
        /// it hides the popup; other alert types are ignored.
        /// </summary>
        void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            var alertType = alertEventArgs.AlertType;
            switch (alertType)
            {

                case AlertType.ViewOpened:
                    IsPopupVisible = false;
                    break;
            }
        }

        /// <summary>
        /// Wraps the caption and controller route in a data model and subscribes Alert to it, so
        /// opening that model's view hides this model's popup.
        /// </summary>
        private ViewActionDataModel GetViewAction(string caption, string controller,
           string action)
        {
            var vad = (new ViewActionDataModel
            {
                Caption = caption,
                ControllerName = controller,
                ControllerAction = action
            });

            vad.Alert += Alert;

            return vad;
        }
        #endregion

        private void LoadActions()
        {
            // _containerEdit is true only when LoadRolePermissions got a granted
            // Container_Maintenance entry; only then are the three Shipping entries added, for
            // adding containers, held containers and the container list.
            if (_containerEdit)
            {
                MenuCollection.Add(new MenuModel { Title = Classes.Helper.GetTextOptionsText(TextBindingName.AddContainers), OnClickCommand = new ViewActionLite(execute: o => Controller.Action("Shipping", "AddContainer")) });
                MenuCollection.Add(new MenuModel { Title = Classes.Helper.GetTextOptionsText(TextBindingName.ContainerHeld), OnClickCommand = new ViewActionLite(execute: o => Controller.Action("Shipping", "ContainerListHeld")) });
                MenuCollection.Add(new MenuModel { Title = Classes.Helper.GetTextOptionsText(TextBindingName.ContainerList), OnClickCommand = new ViewActionLite(execute: o => Controller.Action("Shipping", "ContainerList")) });
            }
        }

        private bool _containerEdit;
        private bool _multiYardAccess;
        private bool _sellAccess;
        private void LoadModuleLicense()
        {
            var sell = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Sell);

            // A missing Sell entry and an entry without a license are treated alike.
            if (sell == null || !sell.HasLicense)
            {
                // Both dialog results close this view.
                MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ModuleNotLicensed), "", MessageBoxButtons.OK, MessageBoxImages.ExclamationPoint, r => { if (r.ModelMessageBox.Result == MessageBoxResults.OK) Controller.CloseViewForModel(this); else Controller.CloseViewForModel(this); }, 15);
            }
            else
            {
                _sellAccess = true;
                var multiyard = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.MultiYard);
                // Multi-yard access is checked only once Sell is licensed; when Sell is not
                // licensed, both flags keep their default false.
                if ((multiyard != null) && multiyard.HasLicense)
                {
                    _multiYardAccess = true;
                }
                else
                {
                    _multiYardAccess = false;
                }
            }
        }

        private void LoadRolePermissions()
        {
            // Only one role is requested, so the switch below has a single case.
            var roles = new System.Collections.Generic.List<int>();
            roles.Add((int)RoleType.Container_Maintenance);

            var rolesAccess = Helper.LoadRolesPermissions(roles);
            // If no entry comes back for the role, _containerEdit keeps its default false; if
            // several come back, the last one wins.
            foreach (var r in rolesAccess)
            {
                var role = (RoleType) r.RoleIdentifier;
                switch (role)
                {
                    case RoleType.Container_Maintenance:
                        _containerEdit = r.RolePermission;
                        break;
                    }
            }
        }


    }
}
