/*
 * Backs a dispatch screen that lists trucks, filtered by status, truck type, the include-inactive
 * flag and free search text, with actions to add, edit, view on a map and close. The constructor
 * reads the mapping permission, starts an asynchronous load of truck types and registers the
 * actions. Once the truck types arrive, the vehicle status list is loaded next. ShowAll and
 * TriggerSearch collect the checked statuses and types, call the back office service through
 * AsyncWorker, and pass the result to SetTruckCollection. That method drops duplicate Ids, sorts
 * by description and selects the first truck. The add and edit views call RefreshData when they
 * close, so the current search or filter is run again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Mvvm;
using Mapper = CODE.Framework.Core.Utilities.Mapper;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Client.BackOffice.Wpf.Classes.Printing;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Truck list view model
    /// </summary>
    public class ListTrucksViewModel : SearchViewModel
    {
        #region Fields
          
        /// <summary>
        /// Set once in the constructor from DispatchHelper.HasMapping. Both map actions read it in
        /// their can-execute checks, so a permission change is not picked up while this view model
        /// lives.
        /// </summary>
        private bool _hasMapping;
        #endregion

        #region Properties

        /// <summary>
        /// Raises no change notification. Its value is only read when ShowAllMethod or
        /// TriggerSearchMethod builds a request, so toggling it has no effect until the next search
        /// or show-all.
        /// </summary>
        public bool IncludeInactive { get; set; }

        public string IncludeInactiveDisplay
        {
            // First throws InvalidOperationException if TextOptions.TextList has no entry for the
            // binding code, and the same holds for the display properties below.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Include).Text + "?"; }
        }
        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Trucks).Text; }
        }

        public string FilterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": "; }
        }

        public string StatusDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Status).Text; }
        }

        public string TypeDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Type).Text; }
        }

        private ObservableCollection<TruckListDataViewModel> _truckCollection = new ObservableCollection<TruckListDataViewModel>();

        /// <summary>
        /// List of trucks
        /// </summary>
        public ObservableCollection<TruckListDataViewModel> TruckCollection
        {
            get { return _truckCollection; }
            set
            {
                // Replacing the collection notifies bindings. SetTruckCollection clears and
                // refills the existing instance instead, relying on the collection's own change
                // events.
                _truckCollection = value;
                NotifyChanged(() => TruckCollection);
            }
        }

        private TruckListDataViewModel _selectedTruck;

        /// <summary>
        /// Selected truck
        /// </summary>
        public TruckListDataViewModel SelectedTruck
        {
            get { return _selectedTruck; }
            set
            {
                _selectedTruck = value;
                // Re-evaluates action availability so that Edit, whose check is SelectedTruck !=
                // null, turns on or off with the selection.
                InvalidateAllActions();
                NotifyChanged(() => SelectedTruck);
            }
        }

        private ObservableCollection<UserDefinedComboListViewModel> _truckStatusList = new ObservableCollection<UserDefinedComboListViewModel>();

        public ObservableCollection<UserDefinedComboListViewModel> TruckStatusList
        {
            get { return _truckStatusList; }
            // Does not notify. LoadComboList fills the existing instance in place and raises
            // NotifyChanged afterwards.
            set { _truckStatusList = value; }
        }

        private ObservableCollection<TruckTypeDataViewModel> _truckTypeCollection = new ObservableCollection<TruckTypeDataViewModel>();

        public ObservableCollection<TruckTypeDataViewModel> TruckTypeCollection
        {
            get { return _truckTypeCollection; }
            set
            {
                _truckTypeCollection = value;
                NotifyChanged(() => TruckTypeCollection);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Opens the map view for every truck in the current list. When refresh is true it uses the
        /// GeolocationMapRefresh action, otherwise GeolocationMap. With an empty list it shows a
        /// message box and opens nothing.
        /// </summary>
        private void GetLocations(bool refresh)
        {
            if (!TruckCollection.Any())
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoRecordstoViewMap));
                return;
            }

            // Treats a zero coordinate as missing. For example, a latitude of 0 becomes null while
            // 41.5 is passed through, so a truck sitting exactly at zero is sent without a
            // location.
            var addressList = TruckCollection.Select(tk => new MapAddressDataModel() { Type = AddressType.Truck, ReferenceId = tk.Id, MapReferenceId = tk.Id, Description = tk.Description, Latitude = (tk.Latitude.Equals(decimal.Zero) ? null : tk.Latitude), Longitude = (tk.Longitude.Equals(decimal.Zero) ? null : tk.Longitude), IconModel = new IconDataViewModel(AddressType.Truck) }).ToList();
            // Result blocks until the controller action returns. Anything that is not a ViewResult
            // leaves the method without attaching the close handler.
            var view = ((refresh ? Controller.Action("Dispatch", "GeolocationMapRefresh", new { addresses = addressList }, null) : Controller.Action("Dispatch", "GeolocationMap", new { addresses = addressList }, null)).Result) as ViewResult;
            if (view == null)
                return;

            view.ViewClosed += (s, e) =>
            {
                var model = e.ViewResult.Model as MapViewModel;
                // The status message appears only if the closed map view's model reports
                // RestOperationCompleted; otherwise closing the map is silent.
                if (model != null && model.RestOperationCompleted)
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapLocationUpdated));
            };
        }

        /// <summary>
        /// Loads role based permissions
        /// </summary>
        private void LoadRolePermissions()
        {
            _hasMapping = DispatchHelper.HasMapping();
        }

        /// <summary>
        /// Loads the form's available actions
        /// </summary>
        private void LoadActions()
        {
            // Has no can-execute check, so it is always enabled. Closing the add view reruns the
            // current query so the new truck appears if it matches.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddNew).Text, false, (a, o) =>
            {
                var view = (Controller.Action("Dispatch", "TruckAdd").Result) as ViewResult;
                if (view != null)
                    view.ViewClosed += (s, e) =>
                    {
                        RefreshData();
                    };
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a, o) =>
            {
                // Reads SelectedTruck.Id without a null check; the can-execute delegate below
                // keeps the action disabled while nothing is selected.
                var view = (Controller.Action("Dispatch", "TruckEdit", new { id = SelectedTruck.Id }).Result) as ViewResult;
                if (view != null)
                    view.ViewClosed += (s, e) =>
                    {
                        RefreshData();
                    };
            }, (a, o) => SelectedTruck != null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));

            // Both map actions share this body, with refresh false here and true below, and both
            // are enabled only when _hasMapping is true.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.GoToMap), false, (a, o) =>
            {
                GetLocations(false);
            }, (a, o) => _hasMapping, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Globe", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.GoToMapRefresh), false, (a, o) =>
            {
                GetLocations(true);
            }, (a, o) => _hasMapping, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Globe", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) =>
            {
                Controller.CloseViewForModel(this);
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
        }

        /// <summary>
        /// Refreshes the data to be displayed
        /// </summary>
        private void RefreshData()
        {
            // A non-empty SearchString reruns the search, otherwise the unfiltered list. A string
            // of only spaces takes the search branch, where TriggerSearchMethod returns after
            // trimming without loading.
            if (!string.IsNullOrEmpty(SearchString))
                TriggerSearch();
            else
                ShowAll();
        }

        private void SetTruckTypeCollection(IEnumerable<TruckTypeInformation> truckTypeCollection)
        {
            TruckTypeCollection.Clear();

            // Keeps the first item for each Id and orders by Description. Two entries with Id 5
            // yield one row, and rows then read alphabetically.
            foreach (var m in truckTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                var modelData = new TruckTypeDataViewModel();

                Mapper.Map(m, modelData);

                TruckTypeCollection.Add(modelData);
            }

            // Chains the status list load after the types are set, so the status list is requested
            // only after a successful truck type load.
            LoadComboList();
        }

        private static GetTruckTypeListResponse GetTruckTypeList(GetTruckTypeListRequest request)
        {
            // If the service returns null or a response of another type, the object from
            // PopulateNullResponse is used instead of null. The other service wrappers in this
            // class follow the same pattern.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckTypeList(request)) as GetTruckTypeListResponse ?? ServiceHelper.PopulateNullResponse<GetTruckTypeListResponse>();
        }

        private void LoadTruckTypes()
        {
            // The first delegate performs the service call and the second handles its response. On
            // failure only a status message is shown, and LoadComboList is never reached.
            AsyncWorker.Execute(() => GetTruckTypeList(new GetTruckTypeListRequest()),
                response =>
                {
                    if (response.Success)
                        SetTruckTypeCollection(response.TruckTypes);
                    else StatusMessageHelper.Show(response.FailureInformation);
                }, this);
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(
           GetUserDefinedListValuesQuickInformationRequest request)
        {
            return
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as
                    GetUserDefinedListValuesQuickInformationResponse ??
                ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }

        private void LoadComboList()
        {
            AsyncWorker.Execute(() => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest() { UserDefined = UserDefinedType.VehicleStatus }), response =>
            {
                if (response.Success)
                {
                    // Appends to whatever TruckStatusList already holds and copies only Id and
                    // CodeValue.
                    foreach (var t in response.UserDefinedListValues)
                        TruckStatusList.Add(new UserDefinedComboListViewModel() { Id = t.Id, CodeValue = t.CodeValue });

                    NotifyChanged("");
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Sets the TruckCollection and determines the SelectedTruck.
        /// </summary>
        /// <param name="truckCollection">The truck collection.</param>
        private void SetTruckCollection(IEnumerable<TruckListInformation> truckCollection)
        {
            TruckCollection.Clear();

            foreach (var m in truckCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                var modelData = new TruckListDataViewModel();

                Mapper.Map(m, modelData);

                TruckCollection.Add(modelData);
            }

            // Empty results set SelectedTruck to null, and the setter then disables Edit.
            SelectedTruck = TruckCollection.FirstOrDefault();
        }

        private static GetTruckListResponse GetTruckList(GetTruckListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckList(request)) as GetTruckListResponse ?? ServiceHelper.PopulateNullResponse<GetTruckListResponse>();
        }

        private void ShowAllMethod()
        {
            // Only items whose IsChecked flag is set are sent, as their Ids.
            var statuses = TruckStatusList.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            var types = TruckTypeCollection.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            // IncludeInactive and the checked filters are captured when the request is built, not
            // when the response arrives.
            AsyncWorker.Execute(() => GetTruckList(new GetTruckListRequest() { IncludeInactive = IncludeInactive, TruckStatusList = statuses, TruckTypesList = types }), response =>
            {
                if (response.Success)
                    SetTruckCollection(response.Trucks);
                else StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        private static SearchTruckResponse SearchTruck(SearchTruckRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SearchTruck(request)) as SearchTruckResponse ?? ServiceHelper.PopulateNullResponse<SearchTruckResponse>();
        }

        private void TriggerSearchMethod()
        {
            // A search string of only whitespace ends here without any request.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            //remove all single letter searches and notify user
            var stringSplit = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Drops one-character words. For example, "a red truck" splits into three tokens and
            // keeps "red" and "truck"; SearchString becomes "red truck", the user is notified, and
            // the search continues.
            var removedSplit = stringSplit.Where(t => t.Trim().Length > 1).ToArray();
            if (stringSplit.Count != removedSplit.Length)
            {
                SearchString = String.Join(" ", removedSplit);
                Controller.Notification("Single letters will be ignored in the search");
                // If every word was a single letter, such as "x y", SearchString has been reset to
                // an empty join and no search is sent.
                if (removedSplit.Length == 0)
                    return;
            }

            var statuses = TruckStatusList.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            var types = TruckTypeCollection.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            // Sends the cleaned SearchString together with the same status, type and inactive
            // filters that ShowAllMethod uses.
            AsyncWorker.Execute(() => SearchTruck(new SearchTruckRequest() { SearchText = SearchString, IncludeInactive = IncludeInactive, TruckStatusList = statuses, TruckTypesList = types }), response =>
            {
                if (response.Success)
                    SetTruckCollection(response.Trucks);
                else StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Method called to show all entries of the truck list without any filtering.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// Method called to show filtered entries of the truck list.
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        /// <summary>
        /// Overridden to do nothing for this list.
        /// </summary>
        internal override void ShowAllParent()
        {
            return;
        }

        #endregion

        /// <summary>
        /// Passes AutoCompleteType.Truck to the SearchViewModel base. The truck list itself is not
        /// requested here.
        /// </summary>
        public ListTrucksViewModel() : base(AutoCompleteType.Truck)
        {
            //setup checks for user role permissions
            LoadRolePermissions();
            // Runs asynchronously, so the constructor returns before the types, and the status
            // list that follows them, are filled.
            LoadTruckTypes();
            LoadActions();
        }
    }
}
