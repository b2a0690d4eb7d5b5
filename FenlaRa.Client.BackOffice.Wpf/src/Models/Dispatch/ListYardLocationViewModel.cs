/*
 * Lists yard locations for a dispatch screen, filtered by the selected yards, the checked zones
 * and an inactive flag. The constructor reads the mapping permission, starts loading zone values
 * through AsyncWorker, and registers the toolbar actions. The search base class calls ShowAll or
 * TriggerSearch. Each builds a request from the checked zones and selected yards, runs the service
 * call through AsyncWorker, and on success rebuilds YardLocationCollection through
 * SetYardLocationCollection. Add and Edit open other views and reload the list when those views
 * close, while the two map actions send the current list to a geolocation view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    /// <summary>
    /// The base class is built with AutoCompleteType.YardLocation and false, and it supplies
    /// SearchString, SelectedYardCollection, Actions and Controller.
    /// </summary>
    public class ListYardLocationViewModel : SearchViewModel
    {
        /// <summary>
        /// Set once in the constructor and never refreshed, it is the can-execute result of both
        /// map actions.
        /// </summary>
        private bool _hasMapping;

        private ObservableCollection<YardLocationListDataViewModel> _yardLocationCollection = new ObservableCollection<YardLocationListDataViewModel>();
        private YardLocationListDataViewModel _selectedYardLocation;
        private ObservableCollection<UserDefinedComboListViewModel> _zoneList = new ObservableCollection<UserDefinedComboListViewModel>();

        /// <summary>
        /// LoadComboList only starts an asynchronous call, so ZoneList stays empty, and no zone is
        /// checked, until its response arrives.
        /// </summary>
        public ListYardLocationViewModel() : base(AutoCompleteType.YardLocation, false)
        {
            LoadRolePermissions();
            LoadComboList();

            LoadActions();
        }

        /// <summary>
        /// This is a plain property without change notification, and it is read only when a request
        /// is built.
        /// </summary>
        public bool IncludeInactive { get; set; }

        /// <summary>
        /// First throws if TextOptions holds no entry for the binding, and the same holds for the
        /// other text properties.
        /// </summary>
        public string IncludeInactiveDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeInactiveCondition).Text + "?";

        public string ViewTitle => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.YardLocation).Text;

        public string FilterDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": ";

        public ObservableCollection<YardLocationListDataViewModel> YardLocationCollection
        {
            get => _yardLocationCollection;
            set
            {
                _yardLocationCollection = value;
                NotifyChanged(nameof(YardLocationCollection));
            }
        }

        /// <summary>
        /// Setting a selection re-evaluates every action, so Edit, which needs a selection, turns
        /// on or off with it.
        /// </summary>
        public YardLocationListDataViewModel SelectedYardLocation
        {
            get => _selectedYardLocation;
            set
            {
                _selectedYardLocation = value;
                InvalidateAllActions();
                NotifyChanged(nameof(SelectedYardLocation));
            }
        }

        /// <summary>
        /// The setter raises no notification, so LoadComboList fills the existing collection and
        /// then notifies once.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> ZoneList
        {
            get => _zoneList;
            set => _zoneList = value;
        }

        private void LoadRolePermissions()
        {
            _hasMapping = DispatchHelper.HasMapping();
        }

        private void LoadActions()
        {
            // Action returns a result, and anything other than a ViewResult leaves nothing to
            // hook. Otherwise the list reloads when the add view closes.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ButtonAdd).Text, false, (a, o) =>
            {
                var viewResult = Controller.Action("Dispatch", "YardLocationAdd", null).Result as ViewResult;
                if (viewResult == null)
                    return;

                viewResult.ViewClosed += (s, e) =>
                {
                    RefreshData();
                };
            }, iconStyleKey: "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a, o) =>
            {
                // SelectedYardLocation.Id is read without a null check, which relies on the
                // can-execute below that disables Edit when nothing is selected.
                var viewResult = Controller.Action("Dispatch", "YardLocationEdit", new PrimaryKey<Guid>(SelectedYardLocation.Id)).Result as ViewResult;
                if (viewResult == null)
                    return;

                viewResult.ViewClosed += (s, e) =>
                {
                    RefreshData();
                };
            }, (a, o) =>
            {
                return SelectedYardLocation != null;
            }, iconStyleKey: "CODE.Framework-Icon-Edit"));
            // Both map actions share GetLocations, and passing true in the next one picks the
            // refresh route instead of the plain map route.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewLocations), false, (a, o) => GetLocations(), (a, o) => _hasMapping, iconStyleKey: "CODE.Framework-Icon-Globe"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.UpdateLocations), false, (a, o) => GetLocations(true), (a, o) => _hasMapping, iconStyleKey: "CODE.Framework-Icon-Globe"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), iconStyleKey: "CODE.Framework-Icon-ClosePane"));
        }

        private void GetLocations(bool refresh = false)
        {
            // With an empty list the user gets a message and no map view opens.
            if (!YardLocationCollection.Any())
            {
                Helpers.MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ThereAreNoYardLocationsInTheCollection));
                return;
            }

            // Each row becomes a map address whose ReferenceId and MapReferenceId are both its Id.
            // A zero coordinate is sent as null, so a row with Latitude 0 and Longitude 12.5 goes
            // out with no latitude and a longitude of 12.5.
            var yardLocations =
                YardLocationCollection.Select(cont => new MapAddressDataModel
                {
                    Type = AddressType.YardLocation,
                    ReferenceId = cont.Id,
                    MapReferenceId = cont.Id,
                    Description = cont.Description,
                    Address1 = cont.Address1,
                    Address2 = cont.Address2,
                    City = cont.City,
                    State = cont.State,
                    Zip = cont.Zip,
                    Latitude = !cont.Latitude.Equals(decimal.Zero) ? cont.Latitude : default(decimal?),
                    Longitude = !cont.Longitude.Equals(decimal.Zero) ? cont.Longitude : default(decimal?),
                    IconModel = new IconDataViewModel(AddressType.YardLocation)
                }).ToList();

            var newMap = refresh ? Controller.Action("Dispatch", "GeolocationMapRefresh", new PassData<List<MapAddressDataModel>>(yardLocations)) : Controller.Action("Dispatch", "GeolocationMap", new PassData<List<MapAddressDataModel>>(yardLocations));
            if (!(newMap.Result is ViewResult viewResult))
                return;

            viewResult.ViewClosed += (a, o) =>
            {
                // The status message appears only when the closed view's model is a MapViewModel
                // whose RestOperationCompleted is true.
                if (!(o.ViewResult.Model is MapViewModel model))
                    return;

                if (model.RestOperationCompleted)
                {
                    Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapHasBeenUpdated));
                }
            };
        }

        /// <summary>
        /// After an add or edit, a non-empty SearchString repeats the search, and an empty one
        /// reloads the full filtered list.
        /// </summary>
        private void RefreshData()
        {
            if (!string.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
                return;
            }

            ShowAll();
        }

        private void SetYardLocationCollection(IEnumerable<YardLocationListInformation> yardLocationCollection)
        {
            YardLocationCollection.Clear();

            // Rows are grouped by Id and the first row of each group is kept, then sorted by
            // Description. For example, rows with Ids A, A, B give two entries.
            foreach (var item in yardLocationCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                var loc = new YardLocationListDataViewModel();

                Mapper.Map(item, loc);

                YardLocationCollection.Add(loc);
            }

            // Selects the first row, or null when the list is empty, which through the setter also
            // disables Edit.
            SelectedYardLocation = YardLocationCollection.FirstOrDefault();
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            // A null or wrongly typed reply is replaced by PopulateNullResponse, so callbacks can
            // read Success without a null check. The two service calls below follow the same
            // pattern.
            var item =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as
                    GetUserDefinedListValuesQuickInformationResponse ??
                ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
            return item;
        }

        private void LoadComboList()
        {
            // The service call runs through AsyncWorker, and the second delegate gets its
            // response.
            AsyncWorker.Execute(() => GetUserDefinedListValuesQuickInformation(
                new GetUserDefinedListValuesQuickInformationRequest
                {
                    UserDefined = UserDefinedType.ZoneType
                }),
                (response) =>
                {
                    if (response.Success)
                    {
                        foreach (var item in response.UserDefinedListValues)
                        {
                            ZoneList.Add(new UserDefinedComboListViewModel
                            {
                                Id = item.Id,
                                CodeValue = item.CodeValue
                            });
                        }
                        // An empty property name signals that every property changed, so the view
                        // rebinds the zone list and the rest.
                        NotifyChanged(string.Empty);
                    }
                    else
                    {
                        // A zone load failure shows an error box, while list and search failures
                        // below show only a warning status message.
                        Helpers.MessageBoxHelper.ShowError(
                            response.FailureInformation);
                    }
                },
                this);
        }

        private static GetYardLocationListResponse GetYardLocationList(GetYardLocationListRequest request)
        {
            var item =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardLocationList(request)) as
                    GetYardLocationListResponse ??
                ServiceHelper.PopulateNullResponse<GetYardLocationListResponse>();
            return item;
        }

        private void ShowAllMethod()
        {
            // The checked zone ids are gathered now, at call time. When none is checked, an empty
            // list is sent.
            var zoneIds = ZoneList.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            AsyncWorker.Execute(() => GetYardLocationList(
                new GetYardLocationListRequest
                {
                    YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                    Zones = zoneIds.Any() ? zoneIds : new List<Guid>(),
                    IncludeInactive = IncludeInactive
                }),
                (response) =>
                {
                    if (response.Success)
                    {
                        SetYardLocationCollection(response.Locations);
                    }
                    else
                    {
                        Helpers.StatusMessageHelper.Show(
                            response.FailureInformation, ApplicationStatus.Warning);
                    }
                },
                this);
        }

        private static SearchYardLocationResponse SearchYardLocation(SearchYardLocationRequest request)
        {
            var item =
                new ServiceHelper().Call<IBackOfficeService>(service => service.SearchYardLocation(request)) as
                    SearchYardLocationResponse ??
                ServiceHelper.PopulateNullResponse<SearchYardLocationResponse>();
            return item;
        }

        private void TriggerSearchMethod()
        {
            // A SearchString of only spaces sends no request and leaves the current list as it is.
            if (string.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }

            // With "a bc d", justWords holds three words and filteredWords holds only "bc".
            // SearchString becomes "bc", the user is notified, and the search continues. With "a
            // b" the filtered list is empty, so SearchString is cleared and no request is sent.
            var justWords = SearchString.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var filteredWords = justWords.Where(t => t.Trim().Length > 1).ToArray();

            // When the counts differ, at least one word of one character was dropped. Only then is
            // SearchString rewritten and the user told. If every word is one character, no search
            // runs.
            if (justWords.Count != filteredWords.Length)
            {
                SearchString = string.Join(" ", filteredWords);
                Controller.Notification("Single letters will be ignored in the search");
                if (filteredWords.Length == 0)
                    return;
            }

            // The zone and yard filters match those of ShowAllMethod, so search results respect
            // the same zones, yards and inactive flag.
            var zoneIds = ZoneList.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            AsyncWorker.Execute(() => SearchYardLocation(
                new SearchYardLocationRequest
                {
                    SearchText = SearchString,
                    IncludeInactive = IncludeInactive,
                    Zones = zoneIds.Any() ? zoneIds : new List<Guid>(),
                    Yards = SelectedYardCollection.Select(yd => yd.Id).ToList()
                }),
                (response) =>
                {
                    if (response.Success)
                    {
                        SetYardLocationCollection(response.Locations);
                    }
                    else
                    {
                        Helpers.StatusMessageHelper.Show(
                            response.FailureInformation, ApplicationStatus.Warning);
                    }
                },
                this);
        }

        /// <summary>
        /// The base class calls this to load the unfiltered-by-text list.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// The base class calls this to run a text search.
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        /// <summary>
        /// The empty body makes this hook do nothing for this view.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
