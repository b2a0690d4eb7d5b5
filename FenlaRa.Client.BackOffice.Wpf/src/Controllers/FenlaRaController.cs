/*
 * Opens views through the framework's controller while keeping some views to one open instance and
 * recording which view model opened which. When a calling model is given, handlers on the event
 * sinks link the opened view's model to the caller in ModelRelationships and drop that link when
 * the view closes. For routes in the single-instance table, a view already open in the shell is
 * selected instead, and no request is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Sessions;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.SubMenu;
using FenlaRa.Client.BackOffice.Wpf.Models.UserMenu;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class FenlaRaController
    {
        /// <summary>
        /// Additional list of single instance views
        /// </summary>
        private static readonly Dictionary<string, Type> SingleInstanceRoutes = new Dictionary<string, Type>
        {
            {"Buy_Buy", typeof (BuyViewModel)},
            {"SubMenu_SalesMenu", typeof (SalesMenuViewModel)},
            {"SubMenu_InventoryMenu", typeof (InventoryMenuViewModel)},
            {"SubMenu_DispatchTouchMenu", typeof(DispatchTouchMenuViewModel)},
            {"UserMenu_List", typeof(UserMenuViewModel)},
            {"Report_SelectReportSql", typeof(SelectReportViewModel)},
            {"SubMenu_BackOfficeList", typeof(BackOfficeViewModel)},
            {"SubMenu_SystemConfigList", typeof(SystemConfigurationViewModel)},
            {"SubMenu_AdminList", typeof (AdministratorMenuViewModel)},
            {"Admin_AboutForm", typeof (AboutViewModel)},
            {"Dispatch_TripPlanScheduler", typeof (TripPlanSchedulerViewModel)},
            { "Dispatch_TripMultiTypeScheduler", typeof(TripMultiTypeScheduleViewModel) },
            {"Dispatch_TripTaskStatus", typeof(TripTaskStatusViewModel)},
            {"SubMenu_ContainerMenu", typeof (ContainerMenuViewModel)},
            {"Shipping_BookingList", typeof (BookingListViewModel)}
        };

        /// <summary>
        ///     Calls a controller action and returns the request context
        /// </summary>
        public static RequestContext Action(string controller = "Home", string action = "Index", object routeValues = null, ViewResultEventSinks eventSinks = null, IdentifiableViewModel model = null)
        {
            // Links are only tracked when the caller passes its own model.
            if (model != null)
            {
                // Sinks are created here so the handlers have something to attach to and are
                // forwarded with the request.
                if (eventSinks == null) eventSinks = new ViewResultEventSinks();

                eventSinks.ViewOpened += (o, a) =>
                {
                    //Get the CallingModel
                    var newModel = a.ViewResult.Model as IdentifiableViewModel;
                    // Views whose model is not an IdentifiableViewModel get no link.
                    if (newModel == null)
                        return;

                    //Handling creation of the link
                    AddRelationship(newModel.ModelId, model.ModelId);
                };

                // Removal is keyed by the child's id alone, so one parent entry per child is
                // dropped.
                eventSinks.ViewClosed += (o, a) =>
                {
                    //Get the CallingModel
                    var oldModel = a.ViewResult.Model as IdentifiableViewModel;
                    if (oldModel == null)
                        return;

                    //Handling destruction of the link
                    RemoveRelationship(oldModel.ModelId);
                };

            }


            // For example, controller "Buy" and action "Buy" give "Buy_Buy", which is in the
            // table.
            var key = string.Format("{0}_{1}", controller, action);

            if (SingleInstanceRoutes.ContainsKey(key))
            {
                var type = SingleInstanceRoutes[key];
                // The match uses GetType equality, so a subclass of the mapped type does not
                // count, and only the first match is used.
                var winner = Shell.Current.NormalViews.FirstOrDefault(v => (v.Model).GetType() == type);
                if (winner != null)
                {
                    var index = Shell.Current.NormalViews.IndexOf(winner);
                    // The existing view is brought forward by its index, and returning null means
                    // no new request context was created.
                    Shell.Current.SelectedNormalView = index;
                    return null;
                }
            }

            //Forward to main library
            return Controller.Action(controller, action, routeValues, eventSinks);
        }

        private static void AddRelationship(Guid childId, Guid parentId)
        {
            // The opened view's model is the child; the calling model is the parent.
            ModelRelationships.Instance.Add(childId, parentId);
        }

        private static void RemoveRelationship(Guid childId)
        {
            ModelRelationships.Instance.Remove(childId);
        }

    }
}
