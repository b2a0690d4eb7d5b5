/*
 * Presents the dispatch processing screens as a selectable list and opens the chosen one. The
 * constructor reads one role permission, trip planning, into a flag, then builds ViewActions: two
 * entries are always present and three more appear only when the flag is set. It then wires
 * GoToCommand to GoTo, which opens the selected entry through FenlaRaController and rebuilds the
 * list when the opened view closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Service.Contracts.Security;
using System.Collections.ObjectModel;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
    public class DispatchProcessingMenuViewModel : StandardViewModel
    {
        /// <summary>
        /// Set only from the Trip_Planning permission. It defaults to false, so when that role is
        /// not returned, the three trip entries are omitted.
        /// </summary>
        private bool _tripMaintenance;

        public DispatchProcessingMenuViewModel()
        {
            Actions.Add(new CloseCurrentViewAction(this));

            ViewActions = new ObservableCollection<ViewActionDataModel>();

            // Must precede LoadActions, because the trip flag decides which entries are added.
            LoadRolePermissions();
            LoadActions();

            GoToCommand = new ViewAction("Go To", false,
                (action, o) =>
                    {
                        // Both delegate arguments are ignored; GoTo reads SelectedViewAction.
                        GoTo();
                    });
        }

        public ViewActionDataModel SelectedViewAction { get; set; }

        public ObservableCollection<ViewActionDataModel> ViewActions { get; set; }

        public ViewAction GoToCommand { get; set; }

        public string ViewTitle
        {
            get
            {
                // Matches on the integer value of the enum; First throws InvalidOperationException
                // if no text entry carries DispatchProcessing.
                return TextOptions.TextList.First(t => (int) t.BindingCodeEnum == (int) TextBindingName.DispatchProcessing).Text;
            }
        }

        private void LoadRolePermissions()
        {
            var roleIds = new List<int>
                              {
                                  (int) RoleType.Trip_Planning
                              };

            // Only Trip_Planning is requested. Any other identifier in the result falls through
            // the switch, and a repeated Trip_Planning result leaves the flag at its last value.
            List<RolePermissionInformation> rolePermissions = Helper.LoadRolesPermissions(roleIds);

            foreach (var rolePermission in rolePermissions)
            {
                var roleId = (RoleType) rolePermission.RoleIdentifier;

                // ReSharper disable once SwitchStatementMissingSomeCases
                switch (roleId)
                {
                    case RoleType.Trip_Planning:
                        _tripMaintenance = rolePermission.RolePermission;
                        break;
                }
            }
        }

        /// <summary>
        /// With the trip flag set, the list holds five entries in this order: work orders, service
        /// agreements, trip planning, trip scheduler, then driver/truck scheduler. Without the
        /// flag, only the first two are added. The work-order caption comes from localized text,
        /// and the other captions are fixed strings.
        /// </summary>
        private void LoadActions()
        {
            ViewActions.Add(new ViewActionDataModel
                                {
                                    Caption = Helper.GetTextOptionsText(TextBindingName.SearchWorkOrders),
                                    ControllerName = "Customer",
                                    ControllerAction = "CustomerLookupWorkOrderFilter",
                                    BrushImage = GetBrushFromResource("WorkOrders")
                                });

            ViewActions.Add(new ViewActionDataModel
                                {
                                    Caption = "Service Agreements",
                                    ControllerName = "Customer",
                                    ControllerAction = "CustomerLookupAgreementFilter",
                                    BrushImage = GetBrushFromResource("ServiceAgreements")
                                });

            if (_tripMaintenance)
            {
                ViewActions.Add(new ViewActionDataModel
                                    {
                                        Caption = "Trip Planning",
                                        ControllerName = "Dispatch",
                                        ControllerAction = "TripPlan",
                                        BrushImage = GetBrushFromResource("TripPlanning")
                                    });
            }

            if (_tripMaintenance)
            {
                ViewActions.Add(new ViewActionDataModel
                {
                    Caption = "Trip Scheduler",
                    ControllerName = "Dispatch",
                    ControllerAction = "TripPlanScheduler",
                    BrushImage = GetBrushFromResource("TripSchedule")
                });
            }

            if (_tripMaintenance)
            {
                // Reuses the TripSchedule brush resource already used by the Trip Scheduler entry.
                ViewActions.Add(new ViewActionDataModel
                {
                    Caption = "Driver/Truck Scheduler",
                    ControllerName = "Dispatch",
                    ControllerAction = "TripMultiTypeScheduler",
                    BrushImage = GetBrushFromResource("TripSchedule")
                });
            }
        }

        /// <summary>
        /// Rebuilds from the flag cached at construction, so the set of trip entries stays the
        /// same.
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

            // Routed through FenlaRaController. If the result is not a ViewResult, the as cast
            // yields null and no refresh handler is attached.
            var viewResult = FenlaRaController.Action(SelectedViewAction.ControllerName, SelectedViewAction.ControllerAction).Result as ViewResult;

            // ReSharper disable once UseNullPropagation
            if (viewResult != null)
                viewResult.ViewClosed += (s, e) =>
                                             {
                                                 // Runs when the opened view closes. Every GoTo call
                                                 // adds a separate handler to the view it opened.
                                                 RefreshData();
                                             };
        }
    }
}
