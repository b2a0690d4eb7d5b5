/*
 * Builds the dispatch module menu and the popup list of screens that each top-level entry opens.
 * The constructor checks the licence, sets the role flags from one permission lookup, and then
 * adds up to two top-level entries whose click commands call PopulateDispatchMasterMenu or
 * PopulateDispatchProcessingMenu. Both populate methods share ViewActionCollection, SelectedMenu
 * and IsPopupVisible: each shows the popup, clears the list and refills it according to the flags.
 * Every popup entry comes from GetViewAction, which wires it to Alert, so opening a view from the
 * popup hides it again; ClosePopupCommand hides it directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
    /// <summary>
    /// Dispatch module menu: top-level entries open a popup listing the master or processing
    /// screens the user's roles allow.
    /// </summary>
    public class DispatchMenuViewModel : StandardViewModel
    {
        /// <summary>
        /// Each flag is false until LoadRolePermissions finds a matching entry in the lookup
        /// result, so a role the lookup omits counts as not granted.
        /// </summary>
        private bool _customerMaster;
        private bool _dispatchMaster;
        private bool _dispatchProcessing;
        private bool _functionMaintenance;
        private bool _isPopupVisible;
        /// <summary>
        /// Set from the Trip_Planning role, and gates all four trip entries in the processing
        /// popup.
        /// </summary>
        private bool _tripMaintenance;
        private bool _yardLocationMaintenance;
        /// <summary>
        /// Holds "Dispatch Master" or "Dispatch Processing" for whichever popup was last filled; it
        /// stays null until the first top-level entry is clicked.
        /// </summary>
        private string _selectedMenu;

        public DispatchMenuViewModel()
        {
            Actions.Add(new CloseCurrentViewAction(this));

            // Created once and reused: the populate methods clear and refill this same instance
            // rather than replacing it, so bindings to it stay valid.
            ViewActionCollection = new ObservableCollection<ViewActionDataModel>();
            
            // The licence check runs first; its warning only closes the view from the callback, so
            // construction still continues meanwhile.
            LoadModuleLicense();
            LoadRolePermissions();
            
            MenuCollection = new ObservableCollection<MenuModel>();

            // Must follow LoadRolePermissions and the MenuCollection assignment, since it reads
            // the flags and adds to that collection.
            LoadActions();
            
            // Only hides the popup; the list keeps its entries until the next populate call clears
            // it.
            ClosePopupCommand = new ViewAction("", false, (action, o) =>
                { 
                    IsPopupVisible = false;
                });
        }

        public ViewAction ClosePopupCommand { get; set; }
        public ViewAction GoToCommand { get; set; }

        public bool IsPopupVisible
        {
            get { return _isPopupVisible; }
            // Raises the change notification on every assignment, even when the value does not
            // change.
            set
            {
                _isPopupVisible = value;
                NotifyChanged("IsPopupVisible");
            }
        }

        public ObservableCollection<MenuModel> MenuCollection { get; set; }
        public ObservableCollection<ViewActionDataModel> ViewActionCollection { get; set; }

        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.DispatchModule);
            }
        }

        public string SelectedMenu
        {
            get { return _selectedMenu; }
            set
            {
                _selectedMenu = value;
                NotifyChanged("SelectedMenu");
            }
        }

        /// <summary>
        /// Adds at most two entries, in the order master then processing, so a user holding neither
        /// role gets an empty menu. The flags are read here once, at construction; later clicks
        /// reuse them and never run the permission lookup again.
        /// </summary>
        private void LoadActions()
        {
            if (_dispatchMaster)
            {
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(TextBindingName.DispatchMasterMenu),
                    OnClickCommand = new ViewActionLite(o => PopulateDispatchMasterMenu())
                });
            }

            if (_dispatchProcessing)
            {
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(TextBindingName.DispatchProcessing),
                    OnClickCommand = new ViewActionLite(o => PopulateDispatchProcessingMenu())
                });
            }
        }

        /// <summary>
        /// Returns without any prompt when the Dispatch licence entry exists and reports
        /// HasLicense.
        /// </summary>
        private void LoadModuleLicense()
        {
            // A missing Dispatch entry in the licence list is handled the same as an unlicensed
            // one.
            LicenseModuleInformation licenseModule = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Dispatch);

            if (licenseModule == null || !licenseModule.HasLicense)
            {
                MessageBoxHelper.ShowWarning(Helper.GetTextOptionsText(TextBindingName.DispatchModuleNotLicensed), "", MessageBoxButtons.OKCancel, r =>
                                                                                                                                                 {
                            // OK and Cancel both close the view, so an unlicensed user cannot stay
                            // on this menu.
                            if (r.ModelMessageBox.Result == MessageBoxResults.OK)
                            {
                                Controller.CloseViewForModel(this);
                            }
                            else
                            {
                                Controller.CloseViewForModel(this);
                            }
                        }, 15);
            }
        }

        /// <summary>
        /// The flags set here are read both by LoadActions and, later, each time a popup is
        /// populated.
        /// </summary>
        private void LoadRolePermissions()
        {
            // One lookup covers every role that either the top-level entries or the popup lists
            // check.
            var roleIds = new List<int>
                              {
                                  (int) RoleType.Dispatch_Master, (int) RoleType.Dispatch_Processing, (int) RoleType.Yard_Location_Maintenance, (int) RoleType.Dispatch_Task_Functions, (int) RoleType.Customer_Master_File, (int) RoleType.Trip_Planning
                              };

            List<RolePermissionInformation> rolePermissions = Helper.LoadRolesPermissions(roleIds);

            foreach (var rolePermission in rolePermissions)
            {
                // The integer cast never fails; values that match no case leave every flag
                // unchanged. If the lookup returns the same role twice, the later entry overwrites
                // the earlier one.
                var roleId = (RoleType) rolePermission.RoleIdentifier;

                // ReSharper disable once SwitchStatementMissingSomeCases
                switch (roleId)
                {
                    case RoleType.Dispatch_Master:
                        _dispatchMaster = rolePermission.RolePermission;
                        break;

                    case RoleType.Dispatch_Processing:
                        _dispatchProcessing = rolePermission.RolePermission;
                        break;

                    case RoleType.Yard_Location_Maintenance:
                        _yardLocationMaintenance = rolePermission.RolePermission;
                        break;

                    case RoleType.Customer_Master_File:
                        _customerMaster = rolePermission.RolePermission;
                        break;

                    case RoleType.Dispatch_Task_Functions:
                        _functionMaintenance = rolePermission.RolePermission;
                        break;

                    case RoleType.Trip_Planning:
                        _tripMaintenance = rolePermission.RolePermission;
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces the popup contents with the master list; the popup is shown and the list
        /// cleared first, so it never holds the processing entries.
        /// </summary>
        private void PopulateDispatchMasterMenu()
        {
            IsPopupVisible = true;

            ViewActionCollection.Clear();

            // Set after the clear, from a fixed string rather than from the text options.
            SelectedMenu = "Dispatch Master";

            // Entries are added in display order. For example, a user with only
            // Customer_Master_File gets Customer Hours and Directions first, followed by the seven
            // unconditional entries, eight in all. A user with all three optional roles gets ten.
            if (_yardLocationMaintenance)
            {
                ViewActionCollection.Add(GetViewAction(
                    Helper.GetTextOptionsText(TextBindingName.YardLocations),
                    "Dispatch",
                    "YardLocationList"
                    ));
            }

            if (_customerMaster)
            {
                // This entry routes to the Customer controller, while the other master entries use
                // Dispatch, apart from the email entry, which uses Admin.
                ViewActionCollection.Add(GetViewAction(
                    Helper.GetTextOptionsText(TextBindingName.CustomerHoursAndDirections),
                    "Customer",
                    "CustomerHoursAndDirectionsFilter"
                    ));
            }

            ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.ContainerTypes),
                "Dispatch",
                "ContainerTypeList"
                ));

            ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.TruckTypes),
                "Dispatch",
                "TruckTypeList"
                ));

            ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.Drivers),
                "Dispatch",
                "DriverList"
                ));

            ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.Trucks),
                "Dispatch",
                "TruckList"
                ));

            ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.DispatchContainers),
                "Dispatch",
                "DispatchContainerList"
                ));

            // When granted, Customize Tasks sits between Dispatch Containers and Routes.
            if (_functionMaintenance)
            {
                ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.CustomTasks),
                "Dispatch",
                "TaskFunctionList"
                ));
            }

            ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.Routes),
                "Dispatch",
                "RouteList"
                ));

            // Dispatch email management is listed for everyone who can open this popup and goes to
            // the Admin controller.
            ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.DispatchEmailManagement),
                "Admin",
                "DispatchEmailUserList"
                ));
        }

        /// <summary>
        /// Replaces the popup contents with the processing list; the trip screens need
        /// TripMaintenance.
        /// </summary>
        private void PopulateDispatchProcessingMenu()
        {
            IsPopupVisible = true;

            ViewActionCollection.Clear();

            SelectedMenu = "Dispatch Processing";

            // Work orders and service agreements are listed for every user who can open this
            // popup. That gives two entries without the trip role and six with it.
            ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.WorkOrders),
                "Customer",
                "CustomerLookupWorkOrderFilter"
                ));

            ViewActionCollection.Add(GetViewAction(
                Helper.GetTextOptionsText(TextBindingName.ServiceAgreements),
                "Customer",
                "CustomerLookupAgreementFilter"
                ));

            // One flag check covers all four trip screens, so they appear or disappear together.
            if (_tripMaintenance)
            {
                ViewActionCollection.Add(GetViewAction(
                    Helper.GetTextOptionsText(TextBindingName.TripPlanning),
                    "Dispatch",
                    "TripPlan"
                    ));

                ViewActionCollection.Add(GetViewAction(
                    Helper.GetTextOptionsText(TextBindingName.TripScheduler),
                    "Dispatch",
                    "TripPlanScheduler"
                    ));

                // This caption is the only one here not read from the text options.
                ViewActionCollection.Add(GetViewAction(
                    "Driver/Truck Scheduler",
                    "Dispatch",
                    "TripMultiTypeScheduler"
                    ));

                ViewActionCollection.Add(GetViewAction(
                    Helper.GetTextOptionsText(TextBindingName.TripAndTaskStatus),
                    "Dispatch",
                    "TripTaskStatus"
                    ));
            }
        }

        /// <summary>
        /// Every popup entry is built here so each gets the Alert handler that closes the popup.
        /// </summary>
        private ViewActionDataModel GetViewAction(string caption, string controller, string action)
        {
            // The caption, controller and action are stored as given, and no BrushImage is set on
            // popup entries.
            var viewActionDataModel = new ViewActionDataModel
                                          {
                                              Caption = caption,
                                              ControllerName = controller,
                                              ControllerAction = action
                                          };

            // Each rebuild subscribes new items; the cleared items still hold this handler.
            viewActionDataModel.Alert += Alert;

            // The same instance that now carries the Alert subscription is returned, and callers
            // add it to ViewActionCollection.
            return viewActionDataModel;
        }

        /// <summary>
        /// The sender is not used, so any subscribed entry, including one already cleared from the
        /// list, hides the popup when it raises ViewOpened.
        /// </summary>
        private void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            AlertType alertType = alertEventArgs.AlertType;

            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (alertType)
            {
                // Closes the popup once a view opens from it; other alert types are ignored.
                case AlertType.ViewOpened:
                    IsPopupVisible = false;
                    break;
            }
        }
    }
}
