/*
 * Presents the dispatch master-data screens as a selectable list of actions and opens the one the
 * user picks. The constructor first reads the user's permissions for three roles into private
 * flags, then builds ViewActions, where three entries appear only when their flag is set, and
 * finally wires GoToCommand to GoTo. GoTo runs the selected entry's controller action, and when
 * the result is a view, rebuilds the list once that view closes. The flags are read only in the
 * constructor, so each rebuild uses the same flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Service.Contracts.Security;
using System.Collections.ObjectModel;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
    public class DispatchMasterMenuViewModel : StandardViewModel
    {
        /// <summary>
        /// Each flag gates one entry in LoadActions: this one gates Customize Tasks, the yard flag
        /// gates Yard Locations, and the customer flag gates Customer Hours and Directions. All
        /// three default to false, so a role missing from the loaded permissions hides its entry.
        /// </summary>
        private bool _functionMaintenance;
        private bool _yardLocationMaintenance;
        private bool _customerMaster;

        public DispatchMasterMenuViewModel()
        {
            Actions.Add(new CloseCurrentViewAction(this));

            // Created before LoadActions, which appends to it.
            ViewActions = new ObservableCollection<ViewActionDataModel>();

            // Must run before LoadActions; otherwise all three flags are still false and the gated
            // entries are left out.
            LoadRolePermissions();
            LoadActions();

            GoToCommand = new ViewAction("Go To", false,
                (action, o) =>
                    {
                        // The delegate ignores both of its arguments; GoTo takes the target from
                        // SelectedViewAction instead.
                        GoTo();
                    });
        }

        /// <summary>
        /// GoTo does nothing while this is null.
        /// </summary>
        public ViewActionDataModel SelectedViewAction { get; set; }

        public ObservableCollection<ViewActionDataModel> ViewActions { get; set; }

        public ViewAction GoToCommand { get; set; }

        public string ViewTitle
        {
            get
            {
                // Compares enum values as integers to find the localized title; First throws
                // InvalidOperationException if no text entry carries DispatchMaster.
                return TextOptions.TextList.First(t => (int) t.BindingCodeEnum == (int) TextBindingName.DispatchMaster).Text;
            }
        }

        private void LoadRolePermissions()
        {
            // Only these three roles are requested, passed as their integer values.
            var roleIds = new List<int>
                              {
                                  (int) RoleType.Yard_Location_Maintenance, (int) RoleType.Customer_Master_File, (int) RoleType.Dispatch_Task_Functions
                              };

            List<RolePermissionInformation> rolePermissions = Helper.LoadRolesPermissions(roleIds);

            foreach (var rolePermission in rolePermissions)
            {
                // Identifiers outside the three cases pass through the switch with no effect, and
                // if a role comes back more than once, the last value wins.
                var roleId = (RoleType) rolePermission.RoleIdentifier;

                // ReSharper disable once SwitchStatementMissingSomeCases
                switch (roleId)
                {
                    case RoleType.Yard_Location_Maintenance:
                        _yardLocationMaintenance = rolePermission.RolePermission;
                        break;

                    case RoleType.Customer_Master_File:
                        _customerMaster = rolePermission.RolePermission;
                        break;

                    case RoleType.Dispatch_Task_Functions:
                        _functionMaintenance = rolePermission.RolePermission;
                        break;
                }
            }
        }

        /// <summary>
        /// Entries are appended in order. Six are always added and three depend on permissions, so
        /// the list holds nine entries when all three flags are set and six when none are.
        /// </summary>
        private void LoadActions()
        {
            if (_yardLocationMaintenance)
            {
                ViewActions.Add(new ViewActionDataModel
                                    {
                                        Caption = "Yard Locations",
                                        ControllerName = "Dispatch",
                                        ControllerAction = "YardLocationList",
                                        BrushImage = GetBrushFromResource("YardLocations")
                                    });
            }

            if (_customerMaster)
            {
                ViewActions.Add(new ViewActionDataModel
                                    {
                                        Caption = "Customer Hours and Directions",
                                        ControllerName = "Customer",
                                        ControllerAction = "CustomerHoursAndDirectionsFilter",
                                        BrushImage = GetBrushFromResource("CustomerHoursAndDirections")
                                    });
            }

            ViewActions.Add(new ViewActionDataModel
                                {
                                    Caption = "Container Types",
                                    ControllerName = "Dispatch",
                                    ControllerAction = "ContainerTypeList",
                                    BrushImage = GetBrushFromResource("ContainerTypes")
                                });

            ViewActions.Add(new ViewActionDataModel
                                {
                                    Caption = "Truck Type",
                                    ControllerName = "Dispatch",
                                    ControllerAction = "TruckTypeList",
                                    BrushImage = GetBrushFromResource("TruckTypes")
                                });

            ViewActions.Add(new ViewActionDataModel
                                {
                                    Caption = "Drivers",
                                    ControllerName = "Dispatch",
                                    ControllerAction = "DriverList",
                                    BrushImage = GetBrushFromResource("Drivers")
                                });

            ViewActions.Add(new ViewActionDataModel
                                {
                                    Caption = "Trucks",
                                    ControllerName = "Dispatch",
                                    ControllerAction = "TruckList",
                                    BrushImage = GetBrushFromResource("Trucks")
                                });

            ViewActions.Add(new ViewActionDataModel
                                {
                                    Caption = "Dispatch Container",
                                    ControllerName = "Dispatch",
                                    ControllerAction = "DispatchContainerList",
                                    BrushImage = GetBrushFromResource("Containers")
                                });

            if (_functionMaintenance)
            {
                ViewActions.Add(new ViewActionDataModel
                {
                    Caption = "Customize Tasks",
                    ControllerName = "Dispatch",
                    ControllerAction = "TaskFunctionList",
                    BrushImage = GetBrushFromResource("CustomTasks")
                });
            }

            ViewActions.Add(new ViewActionDataModel
                                {
                                    Caption = "Routes",
                                    ControllerName = "Dispatch",
                                    ControllerAction = "RouteList",
                                    BrushImage = GetBrushFromResource("Routes")
                                });
        }

        /// <summary>
        /// Clears the entries and builds them again from the cached flags; permissions are not
        /// requested again here.
        /// </summary>
        private void RefreshData()
        {
            ViewActions.Clear();
            LoadActions();
        }
        
        public void GoTo()
        {
            if (SelectedViewAction == null)
                return;

            // The controller call's Result is cast with as, so a result of any other type leaves
            // viewResult null, and no refresh is scheduled.
            var viewResult = Controller.Action(SelectedViewAction.ControllerName, SelectedViewAction.ControllerAction).Result as ViewResult;

            // ReSharper disable once UseNullPropagation
            if (viewResult != null)
                viewResult.ViewClosed += (s, e) =>
                                             {
                                                 // Runs when the opened view closes. Each GoTo call
                                                 // attaches its own handler to the view it opened.
                                                 RefreshData();
                                             };
        }
    }
}
