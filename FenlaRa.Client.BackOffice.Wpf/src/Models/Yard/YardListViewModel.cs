/*
 * Lists yards in a back-office WPF view. It loads either all yards or a text-search result from
 * the back-office service on a background worker, then swaps in a new bound collection built from
 * the results. The constructor builds the action list once, after the license and permission
 * checks run. Map actions therefore appear only with a dispatch license and are enabled only with
 * mapping permission. Add and Edit open yard views through the controller; when those close, the
 * list reloads the way that matches the current search text and this view is selected again. The
 * map actions turn the loaded yards into address models and pass them to the dispatch map view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
    /// <summary>
    /// Class YardListViewModel.
    /// </summary>
    public class YardListViewModel : SearchViewModel
    {
        /// <summary>
        /// The yards
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _yards;
        /// <summary>
        /// The has mapping
        /// </summary>
        private bool _hasMapping;
        /// <summary>
        /// The has dispatch
        /// </summary>
        private bool _hasDispatch;
        /// <summary>
        /// Initializes a new instance of the <see cref="YardListViewModel"/> class.
        /// </summary>
        public YardListViewModel() : base(AutoCompleteType.Yard, false)
        {
            // Initialize runs first so that Yards is a non-null collection before anything can
            // read it; GetLocations calls Yards.Any() without a null check.
            Initialize();
            // The license and permission flags must be set before the actions below are built,
            // because the if below reads _hasDispatch only once, here in the constructor.
            LoadModuleLicense();
            LoadRolePermissions();
            Actions.Add(new ViewAction("Add", false, a => AddYard(), iconSource: "CODE.Framework-Icon-Add", sortOrder: 10000));
            if (_hasDispatch) // Only add Dispatch locations functionality if the user had a Dispatch License
            {
                // The can-execute lambda reads _hasMapping each time it is checked, so without
                // mapping permission the action is listed but disabled. This action opens the map;
                // the next one opens the refresh variant.
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.YardMapYards), false, a => GetLocations(false), o => _hasMapping, iconSource: "CODE.Framework-Icon-Globe", sortOrder: 10000));
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.YardMapRefreshYards), false, a => GetLocations(true), o => _hasMapping, iconSource: "CODE.Framework-Icon-Globe", sortOrder: 10000));
            }

           Actions.Add(new CloseCurrentViewAction(this, "Close", true));
            // EditCommand is kept out of Actions and exposed as its own property, so it only runs
            // where the view binds to it.
            EditCommand = new ViewAction("Edit", false, a => EditYard(), iconSource: "CODE.Framework-Icon-Edit", sortOrder: 10000);
        }

        public ViewAction EditCommand { get; set; }

        /// <summary>
        /// Gets or sets the selected yard.
        /// </summary>
        /// <value>The selected yard.</value>
        public YardListDataViewModel SelectedYard { set; get; }

        /// <summary>
        /// Gets or sets the yards.
        /// </summary>
        /// <value>The yards.</value>
        public ObservableCollection<YardListDataViewModel> Yards
        {
            get { return _yards; }
            set
            {
                _yards = value;
                NotifyChanged(() => Yards);
            }
        }

        /// <summary>
        /// Loads the module license.
        /// </summary>
        private void LoadModuleLicense()
        {
            // A missing Dispatch entry and an entry whose HasLicense is false both leave
            // _hasDispatch false.
            var dispatchLicense = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Dispatch);
            if (dispatchLicense == null || dispatchLicense.HasLicense == false)
            {
                _hasDispatch = false;
                return;
            }
            _hasDispatch = true;
        }

        private void LoadRolePermissions()
        {
            _hasMapping = DispatchHelper.HasMapping();
        }
        /// <summary>
        /// Gets the Yard list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Yard list.</returns>
        private static GetYardListResponse GetYardList(GetYardListRequest request)
        {
            // Any result that is not a GetYardListResponse, null included, is replaced with
            // PopulateNullResponse's response, so callers read Success without a null check.
            var serviceResponse = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardList(request)) as GetYardListResponse;
            if (serviceResponse == null)
            {
                serviceResponse = ServiceHelper.PopulateNullResponse<GetYardListResponse>();
            }
            return serviceResponse;
        }
        /// <summary>
        /// Shows all yards.
        /// </summary>
        internal override void ShowAll()
        {
            // Clearing the search text means a later RefreshYards takes the show-all path instead
            // of searching again.
            SearchString = "";
            // On success the list is replaced; on failure a warning with the failure information
            // is shown and the current list stays as it was.
            AsyncWorker.Execute(() => GetYardList(new GetYardListRequest()), response =>
            {
                if (response.Success)
                {
                    SetYardCollection(response.Yards);
                    return;
                }
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
            }, this, ModelStatus.Warning);
        }

        /// <summary>
        /// Empty on purpose for this list: the override does nothing.
        /// </summary>
        internal override void ShowAllParent()
        {
        }

        /// <summary>
        /// Searches the yards.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Yard list.</returns>
        private static SearchYardsResponse SearchYards(SearchYardsRequest request)
        {
            // Same pattern as GetYardList: a non-matching or null result becomes the
            // PopulateNullResponse response.
            var serviceResponse = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchYards(request)) as SearchYardsResponse;
            if (serviceResponse == null)
            {
                serviceResponse = ServiceHelper.PopulateNullResponse<SearchYardsResponse>();
            }
            return serviceResponse;
        }

        /// <summary>
        /// Triggers the search.
        /// </summary>
        internal override void TriggerSearch()
        {
            // Blank or whitespace-only text returns early with no service call, so the list is
            // left unchanged.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;
            // The check above trims, but the untrimmed SearchString is what gets sent.
            AsyncWorker.Execute(() => SearchYards(new SearchYardsRequest { SearchText = SearchString }), response =>
            {
                if (response.Success)
                {
                    SetYardCollection(response.Yards);
                    return;
                }
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
            }, this, ModelStatus.Warning);
        }

        private void AddYard()
        {
            var ves = new ViewResultEventSinks();
            // The handler runs whenever the Add view closes, whether or not a yard was saved, then
            // reloads and brings this list view back to the front.
            ves.ViewClosed += (s, o) =>
            {
                RefreshYards();
                Helper.SelectAssociatedView<YardListViewModel>(Shell.Current);
            };
            // A null data object marks this as a new yard with nothing to preload.
            Controller.Action("Yard", "Add", dataObject: null, eventSinks: ves);
        }

        /// <summary>
        /// Edits the selected yard.
        /// </summary>
        private void EditYard()
        {
            // With no yard selected, Edit does nothing.
            if (SelectedYard != null)
            {
                var ves = new ViewResultEventSinks();
                ves.ViewClosed += (s, o) =>
                {
                    RefreshYards();
                    Helper.SelectAssociatedView<YardListViewModel>(Shell.Current);
                };
                Controller.Action("Yard", "Edit", new Id<Guid>(SelectedYard.Id), ves);
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            ShouldHideMultiYard = true;
            Yards = new ObservableCollection<YardListDataViewModel>();
        }

        /// <summary>
        /// Refreshes the yards.
        /// </summary>
        private void RefreshYards()
        {
            // Non-empty text reruns the search; otherwise all yards load. For example,
            // SearchString "  " is not empty, so TriggerSearch runs, trims it to "" and returns,
            // and nothing reloads.
            if (!string.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
                return;
            }
            ShowAll();
        }

        /// <summary>
        /// Sets the yard collection.
        /// </summary>
        /// <param name="yardCollection">The yard collection.</param>
        private void SetYardCollection(IEnumerable<YardListInformation> yardCollection)
        {
            // The property is then given a new collection, and its setter raises the change
            // notification so the bound view switches to the new instance.
            Yards.Clear();
            Yards = yardCollection.ConvertToObservableType<YardListInformation, YardListDataViewModel>();
        }

        private void GetLocations(bool refresh)
        {
            // With no yards loaded, a message is shown and no map opens.
            if (Yards.Any() == false)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.YardMapPlacesErrorMessage));
                return;
            }
            // Each loaded yard becomes one yard-type map address, and its Id serves as both
            // ReferenceId and MapReferenceId.
            var yardList = Yards.Select(cont => new MapAddressDataModel { Type = AddressType.Yard, Description = cont.Name, ReferenceId = cont.Id, MapReferenceId = cont.Id, Address1 = cont.Address1, Address2 = cont.Address2, City = cont.City, State = cont.State, Zip = cont.Zip, Latitude = cont.Latitude, Longitude = cont.Longitude, IconModel = new IconDataViewModel(AddressType.Yard) }).ToList();
            // refresh picks the GeolocationMapRefresh action, otherwise GeolocationMap; the result
            // is read synchronously and cast to ViewResult.
            var result = (refresh ? Controller.Action("Dispatch", "GeolocationMapRefresh", new TypedDataObject<List<MapAddressDataModel>>(yardList)) : Controller.Action("Dispatch", "GeolocationMap", new TypedDataObject<List<MapAddressDataModel>>(yardList))).Result as ViewResult;
            // If the action does not produce a ViewResult, there is no close handler to attach and
            // the method ends.
            if (result == null) return;
            // When the map closes, the refreshed message is shown only if its model is a
            // MapViewModel whose RestOperationCompleted is true.
            result.ViewClosed += (a, o) =>
            {
                var model = o.ViewResult.Model as MapViewModel;
                if (model != null && model.RestOperationCompleted)
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.YardMapPageMapRefreshed));
            };
        }
    }
} 
