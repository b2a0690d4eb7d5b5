/*
 * Opens the multi-select lookup views for the report's parameters and writes what the user picks
 * back into those parameters. Each Get method finds the first parameter of its control type and
 * opens a lookup view through Controller.Action, passing that parameter's AvailableOptions. Some
 * lookups also pass the _yards list as a filter. When the view closes, the paired Results handler
 * reads the selection from the view's model and stores it with OnPropertyChanged, keyed by the
 * same parameter type. The file also covers start-up of the view model, the asynchronous currency
 * load, empty backing collections and a check that an inventory filter is present when the report
 * requires one.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Telerik.Reporting;
using CODE.Framework.Wpf.Mvvm;
using CODE.Framework.Wpf.Layout;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Service.Contracts.BackOffice;
using System.ComponentModel;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public partial class ViewReportParameterViewModel : ViewModel
    {
        #region Get Data
        private void GetWorkOrderStatus()
        {
            // A new sink is made on each call, so the ViewClosed handler is tied only to the view
            // this call opens.
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetWorkOrderStatusResults;
            // FirstOrDefault takes the first parameter of this type. If there is none, or it has
            // no options, the lookup opens with null arguments and offers no preset options.
            var workOrderStatuses = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.WorkOrderStatusList);
            if (workOrderStatuses != null && workOrderStatuses.AvailableOptions.Any())
            {
                // The return keeps the fallback call below from opening a second lookup.
                Controller.Action("Shared", "WorkOrderStatusLookupMultiSelect", new { options = workOrderStatuses.AvailableOptions }, sinks);
                return;
            }
            Controller.Action("Shared", "WorkOrderStatusLookupMultiSelect", null, sinks);
        }

        private void GetWorkOrderStatusResults(object sender, ViewResultEventArgs args)
        {
            // The as cast gives null when the closed view's model is of another type. That case, a
            // cancel or an unsuccessful result all leave the parameters unchanged.
            var result = args.ViewResult.Model as WorkOrderStatusLookupViewModel;
            if (result == null || result.IsCancel || !result.Success)
                return;

            // The selected statuses are pushed into the report parameters under the
            // WorkOrderStatusList type.
            OnPropertyChanged(ReportParameterControlTypes.WorkOrderStatusList, result.SelectedWorkOrderStatuses);
        }

        private void GetYardLocations()
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetYardLocationResults;
            // This looks up the PickYardLocation parameter, even though the variable is named
            // workOrderStatuses.
            var workOrderStatuses = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickYardLocation);
            if (workOrderStatuses != null && workOrderStatuses.AvailableOptions.Any())
            {
                // filter passes the _yards list as it stands when the call is made. If no yard has
                // been picked, the list is the empty one made in InitializeObjects.
                Controller.Action("Shared", "YardLocationLookupMultiSelect", new { filter = _yards, options = workOrderStatuses.AvailableOptions }, sinks);
                return;
            }
            // With no options, the lookup still gets the yard filter.
            Controller.Action("Shared", "YardLocationLookupMultiSelect", new { filter = _yards }, sinks);
        }

        private void GetYardLocationResults(object sender, ViewResultEventArgs args)
        {
            // Only a YardLocationReportLookupViewModel that succeeded and was not cancelled
            // updates the PickYardLocation parameter.
            var result = args.ViewResult.Model as YardLocationReportLookupViewModel;
            if (result == null || result.IsCancel || !result.Success)
                return;

            OnPropertyChanged(ReportParameterControlTypes.PickYardLocation, result.SelectedYardLocations);
        }


        private void GetContainers()
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetContainerResults;
            // Same pattern as the work order status lookup, but for the PickContainer parameter
            // and with no yard filter.
            var containers = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickContainer);
            if (containers != null && containers.AvailableOptions.Any())
            {
                Controller.Action("Shared", "ContainerLookupMultiSelect", new { options = containers.AvailableOptions }, sinks);
                return;
            }
            Controller.Action("Shared", "ContainerLookupMultiSelect", null, sinks);
        }

        private void GetContainerResults(object sender, ViewResultEventArgs args)
        {
            var result = args.ViewResult.Model as ContainerLookupViewModel;
            if (result == null || result.IsCancel || !result.Success)
                return;

            OnPropertyChanged(ReportParameterControlTypes.PickContainer, result.SelectedContainers);
        }

        private void GetContainerStatus()
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetContainerStatusResults;
            // Looks up the ContainerStatusList parameter; the options are passed only when its
            // list is not empty.
            var containerSatus = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.ContainerStatusList);
            if (containerSatus != null && containerSatus.AvailableOptions.Any())
            {
                Controller.Action("Shared", "ContainerStatusLookupMultiSelect", new { options = containerSatus.AvailableOptions }, sinks);
                return;
            }
            Controller.Action("Shared", "ContainerStatusLookupMultiSelect", null, sinks);
        }

        private void GetContainerStatusResults(object sender, ViewResultEventArgs args)
        {
            var result = args.ViewResult.Model as ContainerStatusLookupViewModel;
            if (result == null || result.IsCancel || !result.Success)
                return;

            OnPropertyChanged(ReportParameterControlTypes.ContainerStatusList, result.SelectedContainerStatuses);
        }

        private void GetDrivers()
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetDriverResults;
            // Driver lookups, like yard location lookups, are filtered by the current _yards list.
            var containerSatus = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickDriver);
            if (containerSatus != null && containerSatus.AvailableOptions.Any())
            {
                Controller.Action("Shared", "DriverLookupMultiSelect", new { filter = _yards, options = containerSatus.AvailableOptions }, sinks);
                return;
            }
            Controller.Action("Shared", "DriverLookupMultiSelect", new { filter = _yards }, sinks);
        }

        private void GetDriverResults(object sender, ViewResultEventArgs args)
        {
            var result = args.ViewResult.Model as DriverLookupViewModel;
            if (result == null || result.IsCancel || !result.Success)
                return;

            OnPropertyChanged(ReportParameterControlTypes.PickDriver, result.SelectedDrivers);
        }

        private void GetUsers()
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetUsersResults;
            // The PickUser parameter's options are passed when present. User lookups get no yard
            // filter.
            var containerSatus = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickUser);
            if (containerSatus != null && containerSatus.AvailableOptions.Any())
            {
                Controller.Action("Shared", "UserLookupMultiSelect", new { options = containerSatus.AvailableOptions }, sinks);
                return;
            }
            Controller.Action("Shared", "UserLookupMultiSelect", null, sinks);
        }

        private void GetUsersResults(object sender, ViewResultEventArgs args)
        {
            var result = args.ViewResult.Model as UserLookupViewModel;
            if (result == null || result.IsCancel || !result.Success)
                return;

            OnPropertyChanged(ReportParameterControlTypes.PickUser, result.SelectedUsers);
        }

        /// <summary>
        ///     This method open the UI to let the user pick the yards the
        ///     report is for. 
        /// </summary>
        private void GetYard()
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetYardResults;
            // Unlike the other lookups, a parameter that exists but has an empty option list still
            // sends its options.
            var yardParameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickYard);
            // Available options are passed whenever a PickYard parameter exists, even if its option
            // list is empty.
            if (yardParameter != null)
            {
                Controller.Action("Yard", "YardLookupMultiSelect", new { options = yardParameter.AvailableOptions }, sinks);
                return;
            }
            Controller.Action("Yard", "YardLookupMultiSelect", null, sinks);
        }

        /// <summary>
        /// The lookups read the _yards field directly. A new list assigned here is what later
        /// driver and yard location lookups filter by.
        /// </summary>
        public List<Guid> Yards { get { return _yards; } set { _yards = value; NotifyChanged("Yards"); } }

        private void GetYardResults(object sender, ViewResultEventArgs args)
        {
            var result = args.ViewResult.Model as YardLookupMultiSelectViewModel;
            // This handler checks only for a null model and a cancel. It does not test Success, so
            // a non-cancelled result is always applied.
            if (result == null || result.IsCancel)
                return;

            OnPropertyChanged(ReportParameterControlTypes.PickYard, result.SelectedYards);
            // Runs after the new yard selection has been stored, so that parameters which depend
            // on yards are reset against it.
            ResetYardRelatedParameters();
        }

        /// <summary>
        ///     Class initialization
        /// </summary>
        private void InitializeClass()
        {
            // Load a list of currencies
            LoadCurrencies();


            // LoadQuickDates runs before the SelectQuickDate calls below, so those selections work
            // on a list that is already loaded.
            LoadQuickDates();
            LoadModuleLicense();

            LoadActions();

            Commodities = new ObservableCollection<CommodityListDataViewModel>();

            // Parameters must be loaded here before the lookups and the validation can find
            // entries by ParameterType.
            LoadParameters(this.ReportId);

            YesNoWeek = true;
            SelectQuickDate();
            SelectQuickDate1();
            SelectQuickDate2();
            SelectQuickDate3();
            SelectQuickDateCompare();
            // Change notifications for the two selected quick date properties are raised after all
            // five selection calls have run.
            NotifyChanged("SelectedQuickDate");
            NotifyChanged("SelectedQuickDateCompare");
        } 
        #endregion

        #region Currency
        /// <summary>
        /// A null service response is replaced by PopulateNullResponse, so callers can read Success
        /// without checking for null first.
        /// </summary>
        private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(x => x.GetCurrencyList(request)) as GetCurrencyListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
            return response;
        }
        private void LoadCurrencies()
        {
            // The collection is set to an empty one before the asynchronous call starts, so
            // bindings have a non-null collection while the call runs.
            CurrencyCollection = new ObservableCollection<CurrencyModel>();
            AsyncWorker.Execute(() => GetCurrencyList(new GetCurrencyListRequest()),
                 response =>
                 {
                     // On failure the empty collection stays in place. On success it is replaced
                     // by the converted currency list.
                     if (response.Success)
                     {
                         CurrencyCollection = response.CurrencyList.ConvertToObservableType<CurrencyInformation, CurrencyModel>();
                     }
                 });
        }
        #endregion

        #region Data Store
        private void InitializeObjects()
        {
            // Each backing collection starts empty rather than null.
            Commodities = new ObservableCollection<CommodityListDataViewModel>();

            _cashDrawerList = new ObservableCollection<UserDefinedComboListViewModel>();
            _drawerList = new ObservableCollection<UserDefinedComboListViewModel>();
            _inventoryItems = new ObservableCollection<InventoryQuickListDataModel>();
            _inventoryMonths = new ObservableCollection<DateTime>();
            _yardList = new ObservableCollection<YardListDataViewModel>();
            // _yards starts as an empty list, so yard-filtered lookups send an empty filter until
            // yards are picked.
            _yards = new List<Guid>();
        }
        #endregion

        #region Validation

        /// <summary>
        /// Returns a GenericResponse whose Success is set only when the inventory rule is met, not
        /// required, or not applicable.
        /// </summary>
        private GenericResponse InventoryRequiredValidation()
        {
            GenericResponse response = new GenericResponse();

            var inventoryFilter = Parameters.FirstOrDefault(par => par.ParameterType == ReportParameterControlTypes.InventoryType);
            // The rule applies only when an InventoryType parameter exists and its name contains
            // "required" in any letter case. For example, "Inventory (Required)" triggers the
            // rule, while "Inventory" passes at once.
            if (inventoryFilter == null || !inventoryFilter.ParameterName.ToLowerInvariant().Contains("required"))
            {
                response.Success = true;
                return response;
            }

            // A required inventory parameter with zero AvailableOptions fails. The failure message
            // is set and Success is never assigned.
            if (!inventoryFilter.AvailableOptions.Any())
            {
                response.FailureInformation = "Report required a filter on Inventory.";
                return response;
            }

            response.Success = true;
            return response;
        }
        #endregion


    }
}
