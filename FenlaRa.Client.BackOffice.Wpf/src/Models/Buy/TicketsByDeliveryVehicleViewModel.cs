/*
 * Drives a back-office search for tickets by the vehicle delivered, with a Search tab for criteria
 * and a Tickets tab for results. The constructor builds the collections, the two tabs and the
 * toolbar actions. It then starts an asynchronous yard load which, when it succeeds, goes on to
 * load the colour, make, model and body lists. Find Tickets checks the criteria, sends one request
 * with the chosen yards, dates and vehicle fields, fills Tickets and switches to the Tickets tab.
 * Changing tab sets MainView and rebuilds Actions, while the make and model selections narrow each
 * other through two CollectionViewSource filters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    // ReSharper disable once CheckNamespace
    /// The data model for the <see cref="TicketsByDeliveryVehicleView" />.
    /// </summary>
    public class TicketsByDeliveryVehicleViewModel : ViewModel
    {
        /// <summary>
        /// Set only while ClearSearch runs, so the make and model setters don't auto-pick a partner
        /// value while both are being set to null.
        /// </summary>
        private bool _clearSearch;
        private DateTime _endDate;
        private ObservableCollection<AutoCompleteSuggestionItem> _licenseAutoCompleteSuggestions;
        private string _licenseSearchString;
        private AutoCompleteSuggestionItem _licenseSuggestionPicked;
        private string _mainView;
        
        private QuickDate _selectedQuickDate;
        private TicketDeliveryVehicleDataViewModel _selectedTicket;
        private TicketsByDeliveryVehicleTabItem _selectedTicketsByDeliveryVehicleTabItem;
        private UserDefinedComboListViewModel _selectedVehicleBody;
        private UserDefinedComboListViewModel _selectedVehicleColor;
        private VehicleMakeComboListViewModel _selectedVehicleMake;
        private VehicleModelComboListViewModel _selectedVehicleModel;
        private ObservableCollection<YardListDataViewModel> _selectedyardCollection;
        private DateTime _startDate;
        private ObservableCollection<TicketDeliveryVehicleDataViewModel> _tickets;
        private ObservableCollection<TicketsByDeliveryVehicleTabItem> _ticketsByDeliveryVehicleTabItems;
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleBodyList;
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleColorList;
        private List<VehicleMakeComboListViewModel> _vehicleMakeList;
        private List<VehicleModelComboListViewModel> _vehicleModelList;
        private ObservableCollection<YardListDataViewModel> _yardCollection;
        private string _yearSearchString;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketsByDeliveryVehicleViewModel"/> class.
        /// </summary>
        public TicketsByDeliveryVehicleViewModel()
        {
            // InitializeData must run first, because every later step adds to or reads the
            // collections it creates. The tab items must exist before LoadActions, because
            // ReloadActions reads SelectedTicketsByDeliveryVehicleTabItem.TabType without a null
            // check. Selecting the first tab already runs SetView, which builds the actions once,
            // and LoadActions then rebuilds them.
            InitializeData();
            LoadTicketsByDeliveryVehicleTabItems();
            LoadActions();
            // Starts asynchronously; the vehicle combo lists are loaded from its success callback,
            // not from here.
            LoadYardList();
            LoadQuickDates();
        }

        public ViewAction ClearAllYardsCommand { get; set; }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                _endDate = value;
                NotifyChanged(() => EndDate);
            }
        }

        public ObservableCollection<AutoCompleteSuggestionItem> LicenseAutoCompleteSuggestions
        {
            get
            {
                return _licenseAutoCompleteSuggestions;
            }
            set
            {
                _licenseAutoCompleteSuggestions = value;
                NotifyChanged(() => LicenseAutoCompleteSuggestions);
            }
        }

        public string LicenseSearchString
        {
            get
            {
                return _licenseSearchString;
            }
            set
            {
                // Old suggestions are dropped on every change, even when no new lookup follows,
                // e.g. after the text is cleared.
                LicenseAutoCompleteSuggestions.Clear();
                _licenseSearchString = value;
                NotifyChanged(() => LicenseSearchString);
                // Text with fewer than two characters after trimming, e.g. "A" or "  B ", is
                // stored and announced but starts no lookup.
                if (value.Trim().Length < 2)
                {
                    return;
                }
                // Text ending in a space starts no lookup, so typing the separator between words
                // doesn't search. Only the last space-separated word is searched: "ABC 12" gives
                // searchText "12", while "AB" searches "AB".
                if (!string.IsNullOrEmpty(value.Trim()) &&
                    !value.EndsWith(" "))
                {

                    string[] lic = value.Trim().Split(' ');
                    string searchText = lic[lic.Length - 1];
                    // The service call runs in the background, and the second lambda receives its
                    // response and fills the suggestions.
                    AsyncWorker.Execute(() =>
                    {
                        // At most 15 suggestions are asked for, drawn from the ticket head and
                        // vehicle objects.
                        var request = new AutoCompleteSuggestionsRequest
                        {
                            MaxReturn = 15,
                            SearchText = searchText,
                            ObjectNames = new[] { "TicketHead", "Vehicle" }
                        };
                        return AutoCompleteSuggestions(request);
                    },
                    response =>
                    {
                        if (response.Success)
                        {
                            foreach (var information in response.AutoCompleteSuggestionsList)
                            {
                                // TypedText is read when the response arrives, so it holds
                                // whatever has been typed by then, which can be newer than the
                                // word that was searched.
                                LicenseAutoCompleteSuggestions.Add(new AutoCompleteSuggestionItem
                                {
                                    Suggestion = information.Suggestion, 
                                    TypedText = _licenseSearchString
                                });
                            }
                        }
                    }, this);
                }
            }
        }

        public AutoCompleteSuggestionItem LicenseSuggestionPicked
        {
            get
            {
                return _licenseSuggestionPicked;
            }
            set
            {
                // A null pick, as when the list's selection is cleared, leaves the last pick and
                // the search text untouched.
                if (value == null)
                {
                    return;
                }
                _licenseSuggestionPicked = value;
                // Goes through the LicenseSearchString setter, so the chosen text starts a new
                // suggestion lookup unless it is shorter than two characters or ends with a space.
                LicenseSearchString = value.Suggestion;
                NotifyChanged(() => LicenseSuggestionPicked);
            }
        }

        public string MainView
        {
            get
            {
                return _mainView;
            }
            set
            {
                // An unchanged name raises no change, so the view bound to MainView is not
                // reloaded for the same value.
                if (_mainView == value) return;
                _mainView = value;
                NotifyChanged(() => MainView);
            }
        }

        public ObservableCollection<QuickDate> QuickDates { get; set; }

        public ViewAction SelectAllYardsCommand { get; set; }

        /// <summary>
        /// Gets or sets the selected quick date.
        /// </summary>
        /// <value>The selected quick date.</value>
        public QuickDate SelectedQuickDate
        {
            get
            {
                return _selectedQuickDate;
            }
            set
            {
                _selectedQuickDate = value;
                // Flags the picked entry itself as selected, in addition to storing it here.
                _selectedQuickDate.IsSelected = true;
                NotifyChanged(() => SelectedQuickDate);
            }
        }

        public TicketDeliveryVehicleDataViewModel SelectedTicket
        {
            get
            {
                return _selectedTicket;
            }
            set
            {
                _selectedTicket = value;
                NotifyChanged(() => SelectedTicket);
            }
        }

        public TicketsByDeliveryVehicleTabItem SelectedTicketsByDeliveryVehicleTabItem
        {
            get
            {
                return _selectedTicketsByDeliveryVehicleTabItem;
            }
            set
            {
                // Reselecting the current tab returns early, so SetView and the action rebuild run
                // only on a real change.
                if (_selectedTicketsByDeliveryVehicleTabItem == value) return;
                _selectedTicketsByDeliveryVehicleTabItem = value;
                NotifyChanged(() => SelectedTicketsByDeliveryVehicleTabItem);
                SetView();
            }
        }

        public UserDefinedComboListViewModel SelectedVehicleBody
        {
            get
            {
                return _selectedVehicleBody;
            }
            set
            {
                _selectedVehicleBody = value;
                NotifyChanged(() => SelectedVehicleBody);
            }
        }

        public UserDefinedComboListViewModel SelectedVehicleColor
        {
            get
            {
                return _selectedVehicleColor;
            }
            set
            {
                _selectedVehicleColor = value;
                NotifyChanged(() => SelectedVehicleColor);
            }
        }

        public VehicleMakeComboListViewModel SelectedVehicleMake
        {
            get
            {
                return _selectedVehicleMake;
            }
            set
            {
                _selectedVehicleMake = value;
                NotifyChanged(() => SelectedVehicleMake);
                // Refreshing reruns VehicleModelFilter against the new make, so the model list
                // shows only that make's models, or every model when the make is null.
                VehicleModelView.View.Refresh();
                // When no model is chosen yet, the first model of the filtered, Model-sorted view
                // is picked. That assignment runs the model setter, which finds a make already set
                // and stops, so the two setters don't loop. This is skipped while ClearSearch
                // runs.
                if (SelectedVehicleModel == null && !_clearSearch)
                {
                    SelectedVehicleModel = VehicleModelView.View.Cast<VehicleModelComboListViewModel>().FirstOrDefault();
                }
            }
        }

        public VehicleModelComboListViewModel SelectedVehicleModel
        {
            get
            {
                return _selectedVehicleModel;
            }
            set
            {
                _selectedVehicleModel = value;
                NotifyChanged(() => SelectedVehicleModel);
                // Refreshing reruns VehicleMakeFilter, so the make list narrows to the makes whose
                // Id equals the model's VehicleMakeId.
                VehicleMakeView.View.Refresh();
                // Picking a model first fills in the make. For example, a model with VehicleMakeId
                // X leaves only make X in the view, and that make becomes SelectedVehicleMake. Its
                // setter then sees a model already chosen and stops.
                if (SelectedVehicleMake == null && !_clearSearch)
                {
                    SelectedVehicleMake = VehicleMakeView.View.Cast<VehicleMakeComboListViewModel>().FirstOrDefault();
                }
            }
        }
        
        public ObservableCollection<YardListDataViewModel> SelectedYardCollection
        {
            get
            {
                return _selectedyardCollection;
            }
            set
            {
                _selectedyardCollection = value;
                NotifyChanged(() => SelectedYardCollection);
            }
        }

        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                _startDate = value;
                NotifyChanged(() => StartDate);
            }
        }

        public ObservableCollection<TicketDeliveryVehicleDataViewModel> Tickets
        {
            get
            {
                return _tickets;
            }
            set
            {
                // Replacing the whole collection, as the sort commands do, raises the change so
                // the grid rebinds to the new instance.
                _tickets = value;
                NotifyChanged(() => Tickets);
            }
        }

        public ObservableCollection<TicketsByDeliveryVehicleTabItem> TicketsByDeliveryVehicleTabItems
        {
            get
            {
                return _ticketsByDeliveryVehicleTabItems;
            }
            set
            {
                if (_ticketsByDeliveryVehicleTabItems == value) return;
                _ticketsByDeliveryVehicleTabItems = value;
                NotifyChanged(() => TicketsByDeliveryVehicleTabItems);
            }
        }

        public ViewAction ToggleSearchVisibilityCommand { get; set; }

        public ObservableCollection<UserDefinedComboListViewModel> VehicleBodyList
        {
            get
            {
                return _vehicleBodyList;
            }
            set
            {
                _vehicleBodyList = value;
                NotifyChanged(() => VehicleBodyList);
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> VehicleColorList
        {
            get
            {
                return _vehicleColorList;
            }
            set
            {
                _vehicleColorList = value;
                NotifyChanged(() => VehicleColorList);
            }
        }

        /// <summary>
        /// Gets or sets the vehicle make list.
        /// </summary>
        /// <value>The vehicle make list.</value>
        public List<VehicleMakeComboListViewModel> VehicleMakeList
        {
            get
            {
                return _vehicleMakeList;
            }
            set
            {
                _vehicleMakeList = value;
                NotifyChanged(() => VehicleMakeList);
            }
        }

        /// <summary>
        /// Gets or sets the vehicle make view.
        /// </summary>
        /// <value>The vehicle make view.</value>
        public CollectionViewSource VehicleMakeView { get; set; }

        /// <summary>
        /// Gets or sets the vehicle model list.
        /// </summary>
        /// <value>The vehicle model list.</value>
        public List<VehicleModelComboListViewModel> VehicleModelList
        {
            get
            {
                return _vehicleModelList;
            }
            set
            {
                _vehicleModelList = value;
                NotifyChanged(() => VehicleModelList);
            }
        }

        /// <summary>
        /// Gets or sets the vehicle model view.
        /// </summary>
        /// <value>The vehicle model view.</value>
        public CollectionViewSource VehicleModelView { get; set; }

        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get
            {
                return _yardCollection;
            }
            set
            {
                _yardCollection = value;
                NotifyChanged(() => YardCollection);
            }
        }

        public string YearSearchString
        {
            get
            {
                return _yearSearchString;
            }
            set
            {
                _yearSearchString = value;
                NotifyChanged(() => YearSearchString);
            }
        }

        private static AutoCompleteSuggestionsResponse AutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            // The reply is cast with as, so a missing or differently typed reply becomes null, and
            // null is replaced by ServiceHelper.PopulateNullResponse. Callers can then read
            // Success on the result without their own null check.
            AutoCompleteSuggestionsResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.AutoCompleteSuggestions(request)) as AutoCompleteSuggestionsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<AutoCompleteSuggestionsResponse>(); ;
        }

        private void ClearAllYards()
        {
            // Empties the same collection instance the view is bound to rather than replacing it.
            SelectedYardCollection.Clear();
            NotifyChanged(()=>SelectedYardCollection);
        }

        private void ClearSearch()
        {
            // Set before any field is reset, so the make and model setters skip their auto-pick
            // while both are set to null below.
            _clearSearch = true;
            Tickets.Clear();
            // Dates go back to the current moment, as in InitializeData.
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            SelectedYardCollection.Clear();
            // Empty text is shorter than two characters, so the setter clears the suggestions
            // without starting a lookup.
            LicenseSearchString = string.Empty;
            SelectedVehicleMake = null;
            SelectedVehicleModel = null;
            SelectedVehicleColor = null;
            SelectedVehicleBody = null;
            // By the INotifyPropertyChanged convention, an empty property name signals that every
            // property may have changed, so the whole form rereads its values.
            NotifyChanged(string.Empty);
            // Reset last, after every setter above has run with auto-pick suppressed.
            _clearSearch = false;
        }

        private static GetTicketsByDeliveryVehicleResponse GetTicketsByDeliveryVehicle(GetTicketsByDeliveryVehicleRequest request)
        {
            // Same null-replacement pattern as AutoCompleteSuggestions; its result reaches the
            // callback in LoadTickets.
            GetTicketsByDeliveryVehicleResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketsByDeliveryVehicle(request)) as GetTicketsByDeliveryVehicleResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetTicketsByDeliveryVehicleResponse>(); ;
        }

        private static GetVehicleComboListsResponse GetVehicleComboLists(GetVehicleComboListsRequest request)
        {
            // Same null-replacement pattern; its result reaches the callback in
            // LoadVehicleInfoLists.
            GetVehicleComboListsResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetVehicleComboLists(request)) as GetVehicleComboListsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetVehicleComboListsResponse>();
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            // Calls ISecurityService rather than IBackOfficeService; the yards returned feed
            // LoadYardList.
            GetYardsPermissionResponse response = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        private void InitializeData()
        {
            // Both dates start at DateTime.Now, time of day included, and are sent unchanged in
            // the search request.
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            YardCollection = new ObservableCollection<YardListDataViewModel>();
            SelectedYardCollection= new ObservableCollection<YardListDataViewModel>();
            Tickets = new ObservableCollection<TicketDeliveryVehicleDataViewModel>();
            LicenseAutoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();
            // The make and model lists are plain List<T>, which raises no change events, so the
            // views built on them are refreshed by hand after data is added.
            VehicleMakeList = new List<VehicleMakeComboListViewModel>();
            VehicleModelList = new List<VehicleModelComboListViewModel>();
            VehicleBodyList = new ObservableCollection<UserDefinedComboListViewModel>();
            VehicleColorList = new ObservableCollection<UserDefinedComboListViewModel>();
            // Each CollectionViewSource wraps its list sorted by name. The combo boxes read the
            // View rather than the lists, so the filters attached below decide what can be picked.
            VehicleModelView = new CollectionViewSource
            {
                Source = VehicleModelList,
                SortDescriptions = { new SortDescription("Model", ListSortDirection.Ascending) }
            };
            VehicleMakeView = new CollectionViewSource
            {
                Source = VehicleMakeList,
                SortDescriptions = { new SortDescription("Make", ListSortDirection.Ascending) }
            };
            // Attached once here, the handlers read the current make and model selection each time
            // a view is refreshed.
            VehicleMakeView.Filter += VehicleMakeFilter;
            VehicleModelView.Filter += VehicleModelFilter;
        }

        private void LoadActions()
        {
            // Builds the tab-specific toolbar; a tab must already be selected because
            // ReloadActions reads its TabType.
            ReloadActions();
            SelectAllYardsCommand = new ViewAction("Select All", false, (a, o) => SelectAllYards());
            ClearAllYardsCommand = new ViewAction("Clear All", false, (a, o) => ClearAllYards());

            // Each sort command passes its direction flag to the Sort extension, assigns the
            // result back to Tickets and then inverts the flag. Repeated clicks on the same column
            // therefore pass alternating values, with one flag per column.
            SortTicketNumberCommand = new ViewAction("", false, (a, o) =>
            {
                Tickets = Tickets.Sort(x => x.TicketNumber, IsTicketNumberAscending);
                IsTicketNumberAscending = !IsTicketNumberAscending;
            });
            SortTicketStatusCommand = new ViewAction("", false, (a, o) =>
            {
                // Status sorts by its numeric enum value, not by its name.
                Tickets = Tickets.Sort(x => (int) x.TicketStatus, IsTicketStatusAscending);
                IsTicketStatusAscending = !IsTicketStatusAscending;
            });
            SortLicensePlateCommand = new ViewAction("", false, (a, o) =>
            {
                Tickets = Tickets.Sort(x => (x.Plate), IsLicensePlateAscending);
                IsLicensePlateAscending = !IsLicensePlateAscending;
            });
            SortYearCommand = new ViewAction("", false, (a, o) =>
            {
                Tickets = Tickets.Sort(x => (x.Year), IsYearAscending);
                IsYearAscending = !IsYearAscending;
            });
            SortMakeCommand = new ViewAction("", false, (a, o) =>
            {
                Tickets = Tickets.Sort(x => x.Make, IsMakeAscending);
                IsMakeAscending = !IsMakeAscending;
            });
            SortModelCommand = new ViewAction("", false, (a, o) =>
            {
                Tickets = Tickets.Sort(x => x.Model, IsModelAscending);
                IsModelAscending = !IsModelAscending;
            });
            SortBodyCommand = new ViewAction("", false, (a, o) =>
            {
                Tickets = Tickets.Sort(x => x.Body, IsBodyAscending);
                IsBodyAscending = !IsBodyAscending;
            });
            SortColorCommand = new ViewAction("", false, (a, o) =>
            {
                Tickets = Tickets.Sort(x => x.Color, IsColorAscending);
                IsColorAscending = !IsColorAscending;
            });
        }

        public ViewAction SortTicketNumberCommand { get; set; }

        public ViewAction SortTicketStatusCommand { get; set; }

        public ViewAction SortLicensePlateCommand { get; set; }

        public ViewAction SortYearCommand { get; set; }

        public ViewAction SortMakeCommand { get; set; }

        public ViewAction SortModelCommand { get; set; }

        public ViewAction SortBodyCommand { get; set; }

        public ViewAction SortColorCommand { get; set; }

        /// <summary>
        /// Each flag holds the value that the next click of the matching sort command passes to
        /// Sort; all start false.
        /// </summary>
        public bool IsTicketNumberAscending { get; set; }

        public bool IsTicketStatusAscending { get; set; }
        
        public bool IsLicensePlateAscending { get; set; }
        
        public bool IsYearAscending { get; set; }
        
        public bool IsMakeAscending { get; set; }
        
        public bool IsModelAscending { get; set; }
        
        public bool IsBodyAscending { get; set; }
        
        public bool IsColorAscending { get; set; }

        public void LoadQuickDates()
        {
            // The list is built only once, so later calls keep the existing collection and its
            // selection.
            QuickDates = QuickDates ?? new QuickDate().GetDefaultList(this, false).ConvertToObservableType<QuickDate, QuickDate>();
        }

        private void LoadTickets()
        {
            // Results are cleared before the checks, so a rejected search also leaves the grid
            // empty.
            Tickets.Clear();
            // At least one yard must be selected; LoadYardList may already have preselected the
            // default yard.
            if (!SelectedYardCollection.Any())
            {
                Controller.Notification("Select a Yard");
                return;
            }
            // Dates alone are not enough: at least one of make, model, body, colour, year or
            // licence text must be set.
            if (SelectedVehicleMake == null &&
                SelectedVehicleModel == null &&
                SelectedVehicleBody == null &&
                SelectedVehicleColor == null &&
                string.IsNullOrEmpty(YearSearchString)&&
                string.IsNullOrEmpty(LicenseSearchString))
            {
                Controller.Notification("No fields have been set.");
                return;
            }
            var getTicketsByDeliveryVehicleRequest = new GetTicketsByDeliveryVehicleRequest();
            // Every selected yard is sent by Id, and unselected yards are not searched.
            foreach (var yard in SelectedYardCollection)
            {
                getTicketsByDeliveryVehicleRequest.Yards.Add(yard.Id);
            }

            if (!string.IsNullOrEmpty(LicenseSearchString))
            {
                getTicketsByDeliveryVehicleRequest.LicenseSearchText = LicenseSearchString;
            }
            if (!string.IsNullOrEmpty(YearSearchString))
            {
                int year;
                // The year must parse as a non-negative integer. For example, "2015" passes, while
                // "15a" or "-3" stop the search with a notice. It is then sent as the original
                // text, not as the parsed number.
                if (!int.TryParse(YearSearchString, out year) || year < 0)
                {
                    Controller.Notification("The Year is not a valid.");
                    return;
                }
                getTicketsByDeliveryVehicleRequest.YearSearchText = YearSearchString;
            }
            // For each chosen combo value, Map is applied to a fresh UserDefinedListInformation;
            // request fields for unchosen values are not assigned.
            if (SelectedVehicleMake != null)
            {
                var vehicleMake = new UserDefinedListInformation();
                SelectedVehicleMake.Map(vehicleMake);
                getTicketsByDeliveryVehicleRequest.VehicleMake = vehicleMake;
            }
            if (SelectedVehicleModel != null)
            {
                var vehicleModel = new UserDefinedListInformation();
                SelectedVehicleModel.Map(vehicleModel);
                getTicketsByDeliveryVehicleRequest.VehicleModel = vehicleModel;
            }
            if (SelectedVehicleBody != null)
            {
                var vehicleBody = new UserDefinedListInformation();
                SelectedVehicleBody.Map(vehicleBody);
                getTicketsByDeliveryVehicleRequest.VehicleBody = vehicleBody;
            }
            if (SelectedVehicleColor != null)
            {
                var vehicleColor = new UserDefinedListInformation();
                SelectedVehicleColor.Map(vehicleColor);
                getTicketsByDeliveryVehicleRequest.VehicleColor = vehicleColor;
            }
            getTicketsByDeliveryVehicleRequest.StartDate = StartDate;
            getTicketsByDeliveryVehicleRequest.EndDate = EndDate;
            // Runs the search in the background; the second lambda handles the response.
            AsyncWorker.Execute(() =>
            {
                return GetTicketsByDeliveryVehicle(getTicketsByDeliveryVehicleRequest);
            },
            response =>
            {
                if (response.Success)
                {
                    var ticketDeliveryVehicleDataViewModelList = new List<TicketDeliveryVehicleDataViewModel>();
                    foreach (var t in response.Tickets)
                    {
                        // Plate, model, body and make fall back to the trailer's values when the
                        // vehicle's are empty, so a trailer-only ticket still shows its details.
                        // Colour and year come only from the vehicle fields.
                        var ticketViewModel = new TicketDeliveryVehicleDataViewModel
                            { 
                            Plate =  string.IsNullOrEmpty(t.VehiclePlate) ? t.TrailerPlate : t.VehiclePlate,
                            Model = string.IsNullOrEmpty(t.VehicleModel) ? t.TrailerModel : t.VehicleModel,
                            Body =  string.IsNullOrEmpty(t.VehicleBody) ? t.TrailerBody : t.VehicleBody,
                            Color = t.VehicleColor,
                            Make = string.IsNullOrEmpty(t.VehicleMake) ? t.TrailerMake : t.VehicleMake,
                            DateClosed = t.DateClosed,
                            TicketId = t.Id,
                            TicketNumber = t.TicketNumber.ToString(),
                            TicketStatus = (TicketHeaderStatus) t.TicketStatus,
                            Year = t.VehicleYear
                            };
                        ticketDeliveryVehicleDataViewModelList.Add(ticketViewModel);
                    }
                    if (ticketDeliveryVehicleDataViewModelList.Any())
                    {
                        // The default order is by numeric status ascending, then ticket number
                        // descending. TicketNumber is already a string here, so the tie-break
                        // compares text: "9" comes before "10" in descending order.
                        ticketDeliveryVehicleDataViewModelList = ticketDeliveryVehicleDataViewModelList.OrderBy(x => (int)x.TicketStatus)
                            .ThenByDescending(x => x.TicketNumber)
                            .ToList();
                        // AddRange adds into the existing collection, keeping the instance the
                        // grid is bound to.
                        Tickets.AddRange(ticketDeliveryVehicleDataViewModelList);
                    }
                    // After any successful reply, even one with no tickets, the screen switches to
                    // the Tickets tab, which also swaps MainView and the actions.
                    SelectedTicketsByDeliveryVehicleTabItem = TicketsByDeliveryVehicleTabItems.FirstOrDefault(x => x.TabType == TicketsByDeliveryVehicleTabItem.TicketsByDeliveryVehicleTabType.Tickets);
                }
                else
                {
                    // On failure the grid stays empty, because it was cleared before the request.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private void LoadTicketsByDeliveryVehicleTabItems()
        {
            // Search is listed first, so selecting the first item below starts the screen on the
            // Search view and its actions.
            TicketsByDeliveryVehicleTabItems = new ObservableCollection<TicketsByDeliveryVehicleTabItem>
            {
                new TicketsByDeliveryVehicleTabItem
                {
                    TabType = TicketsByDeliveryVehicleTabItem.TicketsByDeliveryVehicleTabType.Search,
                    Text1 = "Search"
                },
                new TicketsByDeliveryVehicleTabItem
                {
                    TabType = TicketsByDeliveryVehicleTabItem.TicketsByDeliveryVehicleTabType.Tickets,
                    Text1 = "Tickets"
                }
            };
            SelectedTicketsByDeliveryVehicleTabItem = TicketsByDeliveryVehicleTabItems.FirstOrDefault();
        }

        public void LoadVehicleInfoLists()
        {
            AsyncWorker.Execute(() =>
            {
                // Only enabled entries are asked for.
                var request = new GetVehicleComboListsRequest {OnlyEnabled = true};
                return GetVehicleComboLists(request);
            }, response =>
            {
                if (response.Success)
                {
                    // Entries are appended to the existing lists without clearing them, so each
                    // call adds to what is already there.
                    foreach (var vehicleColor in response.VehicleColors)
                    {
                        VehicleColorList.Add(new UserDefinedComboListViewModel
                        {
                            Id = vehicleColor.Id,
                            CodeValue = vehicleColor.CodeValue
                        });
                    }
                    foreach (var vehicleMake in response.VehicleMakes)
                    {
                        // Makes and models with an empty Guid Id are skipped, while colours and
                        // body styles are added as they come.
                        if (vehicleMake.Id == Guid.Empty) continue;
                        VehicleMakeList.Add(new VehicleMakeComboListViewModel
                        {
                            Id = vehicleMake.Id,
                            Make = vehicleMake.Make
                        });
                    }
                    foreach (var vehicleModel in response.VehicleModels)
                    {
                        if (vehicleModel.Id == Guid.Empty) continue;
                        // VehicleMakeId is kept because both filters match on it.
                        VehicleModelList.Add(new VehicleModelComboListViewModel
                        {
                            Id = vehicleModel.Id,
                            Model = vehicleModel.Model,
                            VehicleMakeId = vehicleModel.VehicleMakeId
                        });
                    }
                    foreach (var vehicleBody in response.VehicleBodyStyles)
                    {
                        VehicleBodyList.Add(new UserDefinedComboListViewModel
                        {
                            Id = vehicleBody.Id,
                            CodeValue = vehicleBody.CodeValue
                        });
                    }
                    // Change notices are raised after all the adds. The two views are refreshed
                    // because their List<T> sources report no additions.
                    NotifyChanged(()=>VehicleColorList);
                    NotifyChanged(()=>VehicleMakeList);
                    NotifyChanged(()=>VehicleModelList);
                    NotifyChanged(()=>VehicleBodyList);
                    VehicleMakeView.View.Refresh();
                    VehicleModelView.View.Refresh();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }
        
        public void LoadYardList()
        {
           AsyncWorker.Execute(() =>
               {
                   var request = new GetYardsPermissionRequest();
                   return GetYardsPermission(request);
                },
               response =>
               {
                   if (response.Success)
                   {
                       // Yards are grouped by Id and only the first of each group is kept, so a
                       // yard returned more than once appears once.
                       foreach (var yard in
                           response.Yards.GroupBy(y => y.Id).Select(y => y.First()))
                       {
                           var newYard = new YardListDataViewModel();
                           yard.Map(newYard);
                           YardCollection.Add(newYard);
                           // The yard matching YardOptions.YardId is preselected, so a search can
                           // run without choosing yards first.
                           if (newYard.Id == YardOptions.YardId)
                           {
                               SelectedYardCollection.Add(newYard);
                           }
                       }
                       NotifyChanged(()=> YardCollection);
                       // Vehicle lists load only after the yards succeed; a failed yard load
                       // leaves the make, model, colour and body lists empty.
                       LoadVehicleInfoLists();
                   }
                   else
                   {
                       MessageBoxHelper.ShowError(response.FailureInformation);
                   }
               }, this);
       }

        private void ReloadActions()
        {
            // The list is rebuilt from scratch on each call, so actions from the previous tab
            // don't linger.
            Actions.Clear();
            if (SelectedTicketsByDeliveryVehicleTabItem.TabType == TicketsByDeliveryVehicleTabItem.TicketsByDeliveryVehicleTabType.Search)
            {
                Actions.Add(new ViewAction("Find Tickets", false, (a, o) => LoadTickets(), null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Search"));
                Actions.Add(new ViewAction("Clear Search", false, (a, o) => ClearSearch(), null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-No"));
            }
            if (SelectedTicketsByDeliveryVehicleTabItem.TabType == TicketsByDeliveryVehicleTabItem.TicketsByDeliveryVehicleTabType.Tickets)
            {
                Actions.Add(new ViewAction("Ticket Status", false, (a, o) => TicketDetails(), null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Go"));
                // The picture action is added only when access is allowed at build time, and its
                // can-execute checks the same setting again.
                if (ComputerSettings.AllowBuyPictureAccess)
                {
                    Actions.Add(new ViewAction("View Pictures", false, (a, o) => ViewPictures(), (a, o) => ComputerSettings.AllowBuyPictureAccess, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Pictures"));
                }
            }
            // Close is added for every tab, always last.
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        private void SelectAllYards()
        {
            // Cleared and refilled rather than replaced, so bindings keep the same collection,
            // which ends up holding the YardCollection instances in their order.
            SelectedYardCollection.Clear();
            foreach (var yard in YardCollection)
            {
                SelectedYardCollection.Add(yard);
            }
            NotifyChanged(() => SelectedYardCollection);
        }

        private void SetView()
        {
            // A null tab leaves MainView and the actions as they were.
            if (SelectedTicketsByDeliveryVehicleTabItem == null)
            {
                return;
            }
            switch (SelectedTicketsByDeliveryVehicleTabItem.TabType)
            {
                case TicketsByDeliveryVehicleTabItem.TicketsByDeliveryVehicleTabType.Search:
                    // These names are the values MainView exposes for the view to load. A tab type
                    // not listed here leaves MainView unchanged but still rebuilds the actions.
                    MainView = "DeliveryVehicle/Search";
                    break;
                case TicketsByDeliveryVehicleTabItem.TicketsByDeliveryVehicleTabType.Tickets:
                    MainView = "DeliveryVehicle/Tickets";
                break;
            }
            ReloadActions();
        }

        private void TicketDetails()
        {
            // Nothing happens without a selected ticket that has a non-empty Id.
            if (SelectedTicket == null || SelectedTicket.TicketId == Guid.Empty)
            {
                return;
            }
            // Opens the PurchaseTicket action of the Shared controller, passing the Id as
            // ticketId.
            Controller.Action("Shared","PurchaseTicket", new { ticketId = SelectedTicket.TicketId });

        }
        
        private void VehicleMakeFilter(object sender, FilterEventArgs e)
        {
            // With a null item or no model chosen, Accepted keeps its default of true, so every
            // make stays visible.
            if (e.Item == null || SelectedVehicleModel == null)
            {
                return;
            }
            var make = ((VehicleMakeComboListViewModel)e.Item);
            // Only makes whose Id equals the selected model's VehicleMakeId pass.
            e.Accepted = make.Id == SelectedVehicleModel.VehicleMakeId;
        }
        private void VehicleModelFilter(object sender, FilterEventArgs e)
        {
            // With no make chosen, every model stays visible.
            if (e.Item == null || SelectedVehicleMake == null)
            {
                return;
            }
            var model = ((VehicleModelComboListViewModel)e.Item);
            // Keeps only models whose VehicleMakeId equals the chosen make's Id.
            e.Accepted = model.VehicleMakeId == SelectedVehicleMake.Id;
        }

        private void ViewPictures()
        {
            // Same guard as TicketDetails: a selected ticket with a non-empty Id is required.
            if (SelectedTicket == null|| SelectedTicket.TicketId == Guid.Empty)
            {
                return;
            }
            // The single Id is wrapped in a list for Jpegger.ViewPicturesByTicketId.
            Jpegger.ViewPicturesByTicketId(new List<Guid> { SelectedTicket.TicketId });
        }
    }
}
