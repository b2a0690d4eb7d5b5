/*
 * Backs a back-office screen that searches tickets by VIN and vehicle attributes across the yards
 * the user may access, then lists the matching tickets. The constructor builds empty collections,
 * the Search and Tickets tabs, the toolbar and sort actions, the yard list and the quick dates.
 * Loading the yards chains into loading the vehicle make, model, body and color lists, so the
 * combo lists fill only after the yard call succeeds. Selecting a tab swaps MainView and rebuilds
 * Actions, and a successful search switches to the Tickets tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class TicketsByVinViewModel : ViewModel
    {
        #region // Fields

        /// <summary>
        /// Raised only while ClearSearch runs, so that clearing make and model does not make either
        /// setter auto-select the first entry of the other list.
        /// </summary>
        private bool _clearSearch;
        private DateTime _endDate;
        private string _mainView;
        private QuickDate _selectedQuickDate;
        private TicketVehicleDataViewModel _selectedTicket;
        private TicketsByVinTabItem _selectedTicketsByVinTabItem;
        private UserDefinedComboListViewModel _selectedVehicleBody;
        private UserDefinedComboListViewModel _selectedVehicleColor;
        private VehicleMakeComboListViewModel _selectedVehicleMake;
        private VehicleModelComboListViewModel _selectedVehicleModel;
        private ObservableCollection<YardListDataViewModel> _selectedyardCollection;
        private DateTime _startDate;
        private ObservableCollection<TicketVehicleDataViewModel> _tickets;
        private ObservableCollection<TicketsByVinTabItem> _ticketsByVinTabItems;
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleBodyList;
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleColorList;
        /// <summary>
        /// Plain list backing VehicleMakeView; it raises no collection-change events, so loaders
        /// fill it in place and refresh the view by hand.
        /// </summary>
        private List<VehicleMakeComboListViewModel> _vehicleMakeList;
        private List<VehicleModelComboListViewModel> _vehicleModelList;
        private ObservableCollection<AutoCompleteSuggestionItem> _vinAutoCompleteSuggestions;
        private string _vinSearchString;
        private AutoCompleteSuggestionItem _vinSuggestionPicked;
        private ObservableCollection<YardListDataViewModel> _yardCollection;
        private string _yearSearchString;

        #endregion // Fields

        #region // Constructors

        #region // TicketsByVinViewModel ------------------------------------------------
        /// <summary>
        /// Default Constructor
        /// </summary>
        public TicketsByVinViewModel()
        {
            //- Initialize Data
            InitializeData();

            //- Load Tabs
            LoadTicketsByVinTabItems();

            //- Actions
            LoadActions();

            //- Get a list of yards
            LoadYardList();

            //- Load Quick Dates
            LoadQuickDates();
        } 
        #endregion // TicketsByVinViewModel

        #endregion // Constructors

        #region // Commands

        public ViewAction ClearAllYardsCommand { get; set; }
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyChanged(() => EndDate);
            }
        }

        public string MainView
        {
            get { return _mainView; }
            set
            {
                // Skips notification when the view name has not changed.
                if (_mainView == value)
                    return;

                _mainView = value;
                NotifyChanged(() => MainView);
            }
        }

        public ObservableCollection<QuickDate> QuickDates { get; set; }
        public ViewAction SelectAllYardsCommand { get; set; }

        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                // Marks the newly assigned quick date as selected; a null value would fail on this
                // dereference.
                _selectedQuickDate = value;
                _selectedQuickDate.IsSelected = true;
                NotifyChanged(() => SelectedQuickDate);
            }
        }

        public TicketVehicleDataViewModel SelectedTicket
        {
            get { return _selectedTicket; }
            set
            {
                _selectedTicket = value;
                NotifyChanged(() => SelectedTicket);
            }
        }

        public TicketsByVinTabItem SelectedTicketsByVinTabItem
        {
            get { return _selectedTicketsByVinTabItem; }
            set
            {
                // The equality guard means SetView, and so the rebuild of Actions, runs only on a
                // real tab change; reselecting the current tab does nothing.
                if (_selectedTicketsByVinTabItem == value)
                    return;

                _selectedTicketsByVinTabItem = value;
                NotifyChanged(() => SelectedTicketsByVinTabItem);

                //- Set View Based on Selection
                SetView();
            }
        }

        public UserDefinedComboListViewModel SelectedVehicleBody
        {
            get { return _selectedVehicleBody; }
            set
            {
                _selectedVehicleBody = value;
                NotifyChanged(() => SelectedVehicleBody);
            }
        }

        public UserDefinedComboListViewModel SelectedVehicleColor
        {
            get { return _selectedVehicleColor; }
            set
            {
                _selectedVehicleColor = value;
                NotifyChanged(() => SelectedVehicleColor);
            }
        }

        public VehicleMakeComboListViewModel SelectedVehicleMake
        {
            get { return _selectedVehicleMake; }
            set
            {
                _selectedVehicleMake = value;
                NotifyChanged(() => SelectedVehicleMake);
                // Refreshing re-runs VehicleModelFilter so the model list shows only models of the
                // new make.
                VehicleModelView.View.Refresh();

                // Auto-selects the first visible model when none is chosen. Example: picking make
                // X with no model sets the model to the alphabetically first model of X; that
                // nested model setter finds a make already set and stops, so the two setters
                // recurse only one level.
                if (SelectedVehicleModel == null && !_clearSearch)
                    SelectedVehicleModel = VehicleModelView.View.Cast<VehicleModelComboListViewModel>().FirstOrDefault();
            }
        }

        public VehicleModelComboListViewModel SelectedVehicleModel
        {
            get { return _selectedVehicleModel; }
            set
            {
                _selectedVehicleModel = value;
                NotifyChanged(() => SelectedVehicleModel);
                // Refreshing re-runs VehicleMakeFilter, which narrows the make list to the one
                // make owning this model.
                VehicleMakeView.View.Refresh();

                // Mirror of the make setter; skipped during ClearSearch, where the make view would
                // otherwise offer every make and the first one would be picked.
                if (SelectedVehicleMake == null && !_clearSearch)
                    SelectedVehicleMake = VehicleMakeView.View.Cast<VehicleMakeComboListViewModel>().FirstOrDefault();
            }
        }

        public ObservableCollection<YardListDataViewModel> SelectedYardCollection
        {
            get { return _selectedyardCollection; }
            set
            {
                _selectedyardCollection = value;
                NotifyChanged(() => SelectedYardCollection);
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyChanged(() => StartDate);
            }
        }

        public ObservableCollection<TicketVehicleDataViewModel> Tickets
        {
            get { return _tickets; }
            set
            {
                _tickets = value;
                NotifyChanged(() => Tickets);
            }
        }

        public ObservableCollection<TicketsByVinTabItem> TicketsByVinTabItems
        {
            get { return _ticketsByVinTabItems; }
            set
            {
                if (_ticketsByVinTabItems == value)
                    return;

                _ticketsByVinTabItems = value;
                NotifyChanged(() => TicketsByVinTabItems);
            }
        }

        public ViewAction ToggleSearchVisibilityCommand { get; set; }

        public ObservableCollection<UserDefinedComboListViewModel> VehicleBodyList
        {
            get { return _vehicleBodyList; }
            set
            {
                _vehicleBodyList = value;
                NotifyChanged(() => VehicleBodyList);
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> VehicleColorList
        {
            get { return _vehicleColorList; }
            set
            {
                _vehicleColorList = value;
                NotifyChanged(() => VehicleColorList);
            }
        }

        public List<VehicleMakeComboListViewModel> VehicleMakeList
        {
            get { return _vehicleMakeList; }
            set
            {
                _vehicleMakeList = value;
                NotifyChanged(() => VehicleMakeList);
            }
        }

        /// <summary>
        /// Sorted by Make and filtered by VehicleMakeFilter; its Source is the list instance
        /// created in InitializeData, so reassigning VehicleMakeList would not change what this
        /// view shows.
        /// </summary>
        public CollectionViewSource VehicleMakeView { get; set; }

        public List<VehicleModelComboListViewModel> VehicleModelList
        {
            get { return _vehicleModelList; }
            set
            {
                _vehicleModelList = value;
                NotifyChanged(() => VehicleModelList);
            }
        }

        public CollectionViewSource VehicleModelView { get; set; }

        public ObservableCollection<AutoCompleteSuggestionItem> VinAutoCompleteSuggestions
        {
            get { return _vinAutoCompleteSuggestions; }
            set
            {
                _vinAutoCompleteSuggestions = value;
                NotifyChanged(() => VinAutoCompleteSuggestions);
            }
        }

        public string VinSearchString
        {
            get { return _vinSearchString; }
            set
            {
                // Old suggestions are dropped on every keystroke, including the short or
                // space-ending inputs that start no new lookup.
                VinAutoCompleteSuggestions.Clear();
                _vinSearchString = value;
                NotifyChanged(() => VinSearchString);

                // Inputs with fewer than two non-space characters start no lookup; Trim would
                // throw on a null value.
                if (value.Trim().Length < 2) return;

                // A trailing space means the last word is finished, so no lookup is made.
                if (!string.IsNullOrEmpty(value.Trim()) && !value.EndsWith(" "))
                {
                    // Only the last space-separated word is searched. Example: "1FT ABC" splits
                    // into "1FT" and "ABC", so the service is asked about "ABC".
                    var words = value.Trim().Split(' ');
                    var searchText = words[words.Length - 1];

                    // AsyncWorker runs the first delegate, which calls the service, and passes its
                    // response to the second; up to 15 suggestions are requested, all against the
                    // VehicleIdentificationNumber object name.
                    AsyncWorker.Execute(() =>
                    {
                        var request = new AutoCompleteSuggestionsRequest
                        {
                            MaxReturn = 15,
                            SearchText = searchText,
                            ObjectNames = new[]{"VehicleIdentificationNumber"}
                        };

                        return AutoCompleteSuggestions(request);

                    }, response =>
                    {
                        if (response.Success)
                        {
                            foreach (var listItem in response.AutoCompleteSuggestionsList)
                            {
                                // TypedText reads the field when the response arrives, so it holds
                                // the current search text, which may have changed since the
                                // request was sent.
                                VinAutoCompleteSuggestions.Add(new AutoCompleteSuggestionItem
                                {
                                    Suggestion = listItem.Suggestion,
                                    TypedText = _vinSearchString
                                });
                            }
                        }
                    }, this);
                }
            }
        }

        /// <summary>
        /// Wraps the autocomplete service call; if the call yields null or a response of another
        /// type, it falls back to ServiceHelper.PopulateNullResponse instead of returning null, and
        /// callers check only Success.
        /// </summary>
        private static AutoCompleteSuggestionsResponse AutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.AutoCompleteSuggestions(request)) as AutoCompleteSuggestionsResponse;
            if (response != null)
                return response;

            return ServiceHelper.PopulateNullResponse<AutoCompleteSuggestionsResponse>();
        }

        public AutoCompleteSuggestionItem VinSuggestionPicked
        {
            get { return _vinSuggestionPicked; }
            set
            {
                // Null is ignored, so clearing the picker's selection keeps the last picked
                // suggestion and the search text.
                if (value == null)
                    return;

                _vinSuggestionPicked = value;
                // Setting the search text goes through the VinSearchString setter, so picking a
                // suggestion clears the list and, when the text is two or more characters without
                // a trailing space, starts a new lookup for its last word.
                VinSearchString = value.Suggestion;
                NotifyChanged(() => VinSuggestionPicked);
            }
        }

        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get { return _yardCollection; }
            set
            {
                _yardCollection = value;
                NotifyChanged(() => YardCollection);
            }
        }

        public string YearSearchString
        {
            get { return _yearSearchString; }
            set
            {
                _yearSearchString = value;
                NotifyChanged(() => YearSearchString);
            }
        }

        #endregion // Commands

        #region // Methods

        #region // ClearAllYards ------------------------------------------------------
        /// <summary>
        /// Empties the selected yards in place rather than replacing the collection.
        /// </summary>
        private void ClearAllYards()
        {
            SelectedYardCollection.Clear();
            // Raised explicitly for bindings that watch the property rather than the collection.
            NotifyChanged(() => SelectedYardCollection);
        } 
        #endregion // ClearAllYards

        #region // ClearSearch ------------------------------------------------------
        /// <summary>
        /// Resets the search form: results, dates to now, selected yards, VIN text and the four
        /// vehicle combos; the year text is not touched.
        /// </summary>
        private void ClearSearch()
        {
            // Must be set before make and model are nulled: with make already null, nulling the
            // model would otherwise auto-select the first make.
            _clearSearch = true;
            Tickets.Clear();
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            SelectedYardCollection.Clear();

            VinSearchString = string.Empty;
            // Make is cleared first while the model is still set, so the make setter finds a model
            // and selects nothing.
            SelectedVehicleMake = null;
            SelectedVehicleModel = null;
            SelectedVehicleColor = null;
            SelectedVehicleBody = null;
            NotifyChanged(string.Empty);
            _clearSearch = false;
        } 
        #endregion // ClearSearch
        
        /// <summary>
        /// Same null-fallback wrapper as AutoCompleteSuggestions, for the ticket search call.
        /// </summary>
        private static GetTicketsByVehicleIdentificationNumberSearchResponse GetTicketsByVehicleIdentificationNumberSearch(GetTicketsByVehicleIdentificationNumberSearchRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketsByVehicleIdentificationNumberSearch(request)) as GetTicketsByVehicleIdentificationNumberSearchResponse;
            if (response != null)
                return response;

            return ServiceHelper.PopulateNullResponse<GetTicketsByVehicleIdentificationNumberSearchResponse>();
        }

        /// <summary>
        /// Null-fallback wrapper for the vehicle combo list call.
        /// </summary>
        private static GetVehicleComboListsResponse GetVehicleComboLists(GetVehicleComboListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetVehicleComboLists(request)) as GetVehicleComboListsResponse;
            if (response != null)
                return response;

            return ServiceHelper.PopulateNullResponse<GetVehicleComboListsResponse>();
        }

        /// <summary>
        /// Null-fallback wrapper for the yard permission call, made through the security service
        /// rather than the back-office service.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(service =>service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            if (response != null)
                return response;

            return ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        #region // InitializeData ------------------------------------------------------
        /// <summary>
        /// Creates every collection before any loader runs, because the async loaders and setters
        /// add to these instances instead of replacing them.
        /// </summary>
        private void InitializeData()
        {
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            YardCollection = new ObservableCollection<YardListDataViewModel>();
            SelectedYardCollection = new ObservableCollection<YardListDataViewModel>();
            Tickets = new ObservableCollection<TicketVehicleDataViewModel>();
            VinAutoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();

            VehicleMakeList = new List<VehicleMakeComboListViewModel>();
            VehicleModelList = new List<VehicleModelComboListViewModel>();
            VehicleBodyList = new ObservableCollection<UserDefinedComboListViewModel>();
            VehicleColorList = new ObservableCollection<UserDefinedComboListViewModel>();
            // Each CollectionViewSource wraps the plain list in a sorted view; with no make or
            // model selected, the filters leave each item's acceptance at its default, so the full
            // list shows.
            VehicleModelView = new CollectionViewSource { Source = VehicleModelList, SortDescriptions = { new SortDescription("Model", ListSortDirection.Ascending) } };
            VehicleMakeView = new CollectionViewSource { Source = VehicleMakeList, SortDescriptions = { new SortDescription("Make", ListSortDirection.Ascending) } };
            VehicleMakeView.Filter += VehicleMakeFilter;
            VehicleModelView.Filter += VehicleModelFilter;
        } 
        #endregion // InitializeData

        #region // LoadActions ------------------------------------------------------
        /// <summary>
        /// Builds the toolbar actions, then the yard and sort commands.
        /// </summary>
        private void LoadActions()
        {
            // ReloadActions reads SelectedTicketsByVinTabItem without a null check, so this runs
            // after LoadTicketsByVinTabItems has selected a tab; Actions.Clear stops the earlier
            // build from SetView from doubling the toolbar.
            ReloadActions();

            SelectAllYardsCommand = new ViewAction(
                "Select All", false, (a, o) => SelectAllYards());

            ClearAllYardsCommand = new ViewAction(
                "Clear All", false, (a, o) => ClearAllYards());

            SortTicketNumberCommand = new ViewAction(
                "", false,
                (action, o) =>
                {
                    // Each sort command passes its flag as the direction to the Sort extension and
                    // then flips it; every flag starts false, so successive clicks alternate the
                    // direction.
                    Tickets = Tickets.Sort(x => x.TicketNumber, IsTicketNumberAscending);
                    IsTicketNumberAscending = !IsTicketNumberAscending;
                });

            SortTicketStatusCommand = new ViewAction(
                "", false,
                (action, o) =>
                {
                    Tickets = Tickets.Sort(x => (int)x.TicketStatus, IsTicketStatusAscending);
                    IsTicketStatusAscending = !IsTicketStatusAscending;
                });

            SortVehicleIdNumberCommand = new ViewAction(
                "", false,
                (action, o) =>
                {
                    Tickets = Tickets.Sort(x => x.VehicleIdNumber, IsVehicleIdNumberAcending);
                    IsVehicleIdNumberAcending = !IsVehicleIdNumberAcending;
                });

            SortYearCommand = new ViewAction(
                "", false,
                (action, o) =>
                {
                    Tickets = Tickets.Sort(x => x.Year, IsYearAscending);
                    IsYearAscending = !IsYearAscending;
                });

            SortMakeCommand = new ViewAction(
                "", false,
                (action, o) =>
                {
                    Tickets = Tickets.Sort(x => x.Make, IsMakeAscending);
                    IsMakeAscending = !IsMakeAscending;
                });

            SortModelCommand = new ViewAction(
                "", false,
                (action, o) =>
                {
                    Tickets = Tickets.Sort(x => x.Model, IsModelAscending);
                    IsModelAscending = !IsModelAscending;
                });

            SortBodyCommand = new ViewAction(
                "", false,
                (action, o) =>
                {
                    Tickets = Tickets.Sort(x => x.Body, IsBodyAscending);
                    IsBodyAscending = !IsBodyAscending;
                });

            SortColorCommand = new ViewAction(
                "", false,
                (action, o) =>
                {
                    Tickets = Tickets.Sort(x => x.Color, IsColorAscending);
                    IsColorAscending = !IsColorAscending;
                });

        } 
        #endregion // LoadActions

        #region // LoadQuickDates ------------------------------------------------------
        public void LoadQuickDates()
        {
            // Builds the default quick date list once; later calls keep the existing collection.
            if (QuickDates == null)
            {
                QuickDates = new QuickDate().GetDefaultList(this, false).ConvertToObservableType<QuickDate, QuickDate>();
            }
        } 
        #endregion // LoadQuickDates
        
        #region // LoadTickets ------------------------------------------------------
        /// <summary>
        /// Validates the form, builds the search request, runs it through AsyncWorker and fills
        /// Tickets from the response. The list is cleared before validation, so a rejected search
        /// leaves it empty.
        /// </summary>
        private void LoadTickets()
        {
            //- Clear
            Tickets.Clear();

            //- Check Yard
            if (!SelectedYardCollection.Any())
            {
                Controller.Notification("Select a Yard");
                return;
            }

            //- Check Fields
            if (SelectedVehicleMake == null && SelectedVehicleModel == null && SelectedVehicleBody == null && SelectedVehicleColor == null && string.IsNullOrEmpty(YearSearchString) && string.IsNullOrEmpty(VinSearchString))
            {
                // At least one criterion among make, model, body, color, year text or VIN text is
                // required; the date range alone does not count.
                Controller.Notification("No fields have been set.");
                return;
            }

            //- Populate Request
            var request = new GetTicketsByVehicleIdentificationNumberSearchRequest();
            // Every selected yard's Id goes into the request; the yard check above ensures at
            // least one.
            foreach (var listItem in SelectedYardCollection)
                request.Yards.Add(listItem.Id);

            if (!string.IsNullOrEmpty(VinSearchString))
                request.VinSearchText = VinSearchString;

            int vehicleYear;
            if (!string.IsNullOrEmpty(YearSearchString))
            {
                // The year must parse as a non-negative integer. Example: "2015" passes and is
                // sent as text, while "abc" or "-1" stops the search with a notification.
                if (!int.TryParse(YearSearchString, out vehicleYear) || (vehicleYear < 0))
                {
                    Controller.Notification("The Year is not a valid.");
                    return;
                }

                request.YearSearchText = YearSearchString;
            }

            // Each selected combo item is copied into a UserDefinedListInformation by Mapper;
            // unselected ones are left unset in the request.
            if (SelectedVehicleMake != null)
            {
                var userDefinedListInformation = new UserDefinedListInformation();
                Mapper.Map(SelectedVehicleMake, userDefinedListInformation);
                request.VehicleMake = userDefinedListInformation;
            }

            if (SelectedVehicleModel != null)
            {
                var userDefinedListInformation = new UserDefinedListInformation();
                Mapper.Map(SelectedVehicleModel, userDefinedListInformation);
                request.VehicleModel = userDefinedListInformation;
            }

            if (SelectedVehicleBody != null)
            {
                var userDefinedListInformation = new UserDefinedListInformation();
                Mapper.Map(SelectedVehicleBody, userDefinedListInformation);
                request.VehicleBody = userDefinedListInformation;
            }

            if (SelectedVehicleColor != null)
            {
                var userDefinedListInformation = new UserDefinedListInformation();
                Mapper.Map(SelectedVehicleColor, userDefinedListInformation);
                request.VehicleColor = userDefinedListInformation;
            }

            // Dates are always sent, even when other criteria are given.
            request.StartDate = StartDate;
            request.EndDate = EndDate;

            AsyncWorker.Execute(() =>
            {
                return GetTicketsByVehicleIdentificationNumberSearch(request);

            }, response =>
            {
                if (response.Success)
                {
                    // Each returned ticket becomes a row view model; the ticket number becomes
                    // text, the status is cast to TicketHeaderStatus, and a null year becomes an
                    // empty string.
                    var results = new List<TicketVehicleDataViewModel>();
                    foreach (var listItem in response.Tickets)
                    {
                        var result = new TicketVehicleDataViewModel
                        {
                            Model = listItem.VehicleModel,
                            Body = listItem.VehicleBody,
                            Color = listItem.VehicleColor,
                            Make = listItem.VehicleMake,
                            DateClosed = listItem.DateClosed,
                            TicketId = listItem.Id,
                            TicketNumber = listItem.TicketNumber.ToString(),
                            TicketStatus = (TicketHeaderStatus)listItem.TicketStatus,
                            VehicleIdNumber = listItem.VehicleIdNumber,
                            Year = listItem.Year == null ? string.Empty : listItem.Year.ToString()
                        };

                        results.Add(result);
                    }

                    // Rows are ordered by status, then ticket number descending; ticket numbers
                    // are compared as text, so "9" sorts before "10" in descending order.
                    if(results.Any())
                        results = results.OrderBy(x=>x.TicketStatus).ThenByDescending(x=>x.TicketNumber).ToList();

                    Tickets.AddRange(results);

                    // After results load, the view switches to the Tickets tab, which also swaps
                    // MainView and the toolbar actions.
                    SelectedTicketsByVinTabItem = TicketsByVinTabItems.FirstOrDefault(x => x.TabType == TicketsByVinTabItem.TicketsByVinTabType.Tickets);
                }
                else
                {
                    // On failure the service's failure information is shown and Tickets stays
                    // empty.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        } 
        #endregion // LoadTickets

        #region // LoadTicketsByVinTabItems ------------------------------------------------------
        /// <summary>
        /// Creates the two tabs; selecting the first one runs SetView, so MainView becomes
        /// "Vin/Search" and the search actions appear during construction.
        /// </summary>
        private void LoadTicketsByVinTabItems()
        {
            //- Add the items tabs
            TicketsByVinTabItems = new ObservableCollection<TicketsByVinTabItem>
            {
                new TicketsByVinTabItem {TabType = TicketsByVinTabItem.TicketsByVinTabType.Search, Text1 = "Search"},
                new TicketsByVinTabItem {TabType = TicketsByVinTabItem.TicketsByVinTabType.Tickets, Text1 = "Tickets"}
            };

            //- Select Tpe First Tab
            SelectedTicketsByVinTabItem = TicketsByVinTabItems.FirstOrDefault();
        } 
        #endregion // LoadTicketsByVinTabItems

        #region // LoadVehicleInfoLists ------------------------------------------------------
        /// <summary>
        /// Fills the body, color, make and model lists from a single service call that asks only
        /// for enabled entries; it is started from LoadYardList once the yards load.
        /// </summary>
        public void LoadVehicleInfoLists()
        {
            AsyncWorker.Execute(() =>
            {
                return GetVehicleComboLists(new GetVehicleComboListsRequest{OnlyEnabled = true});
            }, response =>
            {
                if (response.Success)
                {
                    foreach (var listItem in response.VehicleColors)
                    {
                        VehicleColorList.Add(new UserDefinedComboListViewModel
                        {
                            Id = listItem.Id,
                            CodeValue = listItem.CodeValue
                        });
                    }

                    foreach (var listItem in response.VehicleMakes)
                    {
                        // Makes and models with an empty Guid Id are skipped, whereas colors and
                        // body styles are added unfiltered.
                        if (listItem.Id == Guid.Empty) continue;

                        VehicleMakeList.Add(new VehicleMakeComboListViewModel
                        {
                            Id = listItem.Id,
                            Make = listItem.Make
                        });
                    }

                    foreach (var listItem in response.VehicleModels)
                    {
                        if (listItem.Id == Guid.Empty) continue;

                        VehicleModelList.Add(new VehicleModelComboListViewModel
                        {
                            Id = listItem.Id,
                            Model = listItem.Model,
                            VehicleMakeId = listItem.VehicleMakeId
                        });
                    }

                    foreach (var listItem in response.VehicleBodyStyles)
                    {
                        VehicleBodyList.Add(new UserDefinedComboListViewModel
                        {
                            Id = listItem.Id,
                            CodeValue = listItem.CodeValue
                        });
                    }

                    // The make and model lists are plain lists, so bindings learn of the additions
                    // only through these explicit notifications.
                    NotifyChanged(() => VehicleColorList);
                    NotifyChanged(() => VehicleMakeList);
                    NotifyChanged(()=> VehicleModelList);
                    NotifyChanged(() => VehicleBodyList);

                    // The views are refreshed so their sort and filter cover the items just added
                    // to their source lists.
                    VehicleMakeView.View.Refresh();
                    VehicleModelView.View.Refresh();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        } 
        #endregion // LoadVehicleInfoLists

        #region // LoadYardList ------------------------------------------------------
        /// <summary>
        /// Loads the yards the user may access, preselects the configured default yard, then loads
        /// the vehicle lists.
        /// </summary>
        public void LoadYardList()
        {
            AsyncWorker.Execute(() =>
            {
                return GetYardsPermission(new GetYardsPermissionRequest());
            }, response =>
            {
                if (response.Success)
                {
                    // Grouping by Id keeps the first yard of each Id, so a yard returned twice
                    // shows once.
                    foreach (var listItem in response.Yards.GroupBy(y => y.Id).Select(y => y.First()))
                    {
                        var yard = new YardListDataViewModel();
                        Mapper.Map(listItem, yard);
                        YardCollection.Add(yard);

                        // Only the yard whose Id equals YardOptions.YardId starts selected; with
                        // no match, the user must choose a yard before searching.
                        if(yard.Id == YardOptions.YardId)
                            SelectedYardCollection.Add(yard);
                    }

                    NotifyChanged(() => YardCollection);

                    // Vehicle lists load only after a successful yard call; a failed yard call
                    // shows an error and leaves the combos empty.
                    LoadVehicleInfoLists();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        } 
        #endregion // LoadYardList

        #region // ReloadActions ------------------------------------------------------
        /// <summary>
        /// Rebuilds the toolbar for the current tab: Find Tickets and Clear Search on the Search
        /// tab, ticket actions on the Tickets tab, and Close last on both.
        /// </summary>
        private void ReloadActions()
        {
            //- Clear Actions
            Actions.Clear();

            //- Load Tickets Action
            if (SelectedTicketsByVinTabItem.TabType == TicketsByVinTabItem.TicketsByVinTabType.Search)
            {
                Actions.Add(new ViewAction("Find Tickets", false, (a, o) => LoadTickets(), null, "", "", "", 0, false, false,
                                           ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Search"));

                Actions.Add(new ViewAction("Clear Search", false, (a, o) => ClearSearch(), null, "", "", "", 0, false, false,
                                           ViewActionSignificance.Normal, null, "CODE.Framework-Icon-No"));
            }

            //- Ticket Information Action
            if (SelectedTicketsByVinTabItem.TabType == TicketsByVinTabItem.TicketsByVinTabType.Tickets)
            {
                Actions.Add(new ViewAction("Ticket Status", false, (a, o) => TicketDetails(), null, "", "", "", 0, false, false,
                                           ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Go"));

                // View Pictures is added only when the computer setting allows it, and its
                // can-execute delegate rechecks the same setting.
                if (ComputerSettings.AllowBuyPictureAccess)
                {
                    Actions.Add(new ViewAction("View Pictures", false, (a, o) => ViewPictures(),
                        (a, o) => ComputerSettings.AllowBuyPictureAccess, "", "", "", 0, false, false,
                                               ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Pictures"));
                }
            }

            //- Close Action
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        } 
        #endregion // ReloadActions

        #region // SelectAllYards ------------------------------------------------------
        /// <summary>
        /// Replaces the selection with every loaded yard, in place.
        /// </summary>
        private void SelectAllYards()
        {
            SelectedYardCollection.Clear();
            foreach (var listItem in YardCollection)
            {
                SelectedYardCollection.Add(listItem);
            }
            NotifyChanged(() => SelectedYardCollection);
        } 
        #endregion // SelectAllYards

        #region // SetView ------------------------------------------------------
        private void SetView()
        {
            // A null tab leaves MainView and the actions as they are.
            if (SelectedTicketsByVinTabItem == null) return;
            // Maps the tab type to the view name, then rebuilds the actions for that tab; other
            // tab types leave MainView unchanged but still rebuild the actions.
            switch (SelectedTicketsByVinTabItem.TabType)
            {
                case TicketsByVinTabItem.TicketsByVinTabType.Search:
                    MainView = "Vin/Search";
                    break;
                case TicketsByVinTabItem.TicketsByVinTabType.Tickets:
                    MainView = "Vin/Tickets";
                    break;
            }
            ReloadActions();
        } 
        #endregion // SetView

        #region // TicketDetails ------------------------------------------------------
        private void TicketDetails()
        {
            // Does nothing when no ticket row is selected or its Id is an empty Guid.
            if (SelectedTicket == null || SelectedTicket.TicketId == Guid.Empty) return;

            // Opens the Shared controller's PurchaseTicket action, passing the ticket Id as
            // ticketId.
            Controller.Action("Shared", "PurchaseTicket", new { ticketId = SelectedTicket.TicketId });
        } 
        #endregion // TicketDetails

        private void VehicleMakeFilter(object sender, FilterEventArgs e)
        {
            // With no model selected, Accepted is left at its default and every make shows.
            if (e.Item == null || SelectedVehicleModel == null) return;
            var vehicleMake = (VehicleMakeComboListViewModel)e.Item;
            // With a model selected, only the make whose Id equals the model's VehicleMakeId
            // passes, so the list narrows to one make.
            e.Accepted = vehicleMake.Id == SelectedVehicleModel.VehicleMakeId;

        }

        private void VehicleModelFilter(object sender, FilterEventArgs e)
        {
            // With no make selected, every model shows.
            if (e.Item == null || SelectedVehicleMake == null) return;
            var vehicleModel = (VehicleModelComboListViewModel)e.Item;
            // Example: with make X selected, only models whose VehicleMakeId is X stay visible.
            e.Accepted = vehicleModel.VehicleMakeId == SelectedVehicleMake.Id;
        }

        #region // ViewPictures ------------------------------------------------------
        private void ViewPictures()
        {
            // Same guard as TicketDetails: a row must be selected and have a non-empty Id.
            if (SelectedTicket == null || SelectedTicket.TicketId == Guid.Empty) return;

            // Passes the single ticket Id as a one-element list to the picture viewer.
            Jpegger.ViewPicturesByTicketId(new List<Guid> { SelectedTicket.TicketId });
        } 
        #endregion // ViewPictures

        #endregion // Methods

        #region // Properties

        /// <summary>
        /// Column sort commands for the ticket grid, each created in LoadActions.
        /// </summary>
        public ViewAction SortTicketNumberCommand { get; set; }
        public ViewAction SortTicketStatusCommand { get; set; }

        public ViewAction SortVehicleIdNumberCommand { get; set; }
        public ViewAction SortYearCommand { get; set; }
        public ViewAction SortMakeCommand { get; set; }
        public ViewAction SortModelCommand { get; set; }
        public ViewAction SortBodyCommand { get; set; }
        public ViewAction SortColorCommand { get; set; }

        /// <summary>
        /// Direction flags for the sort commands; each one flips after every sort of its column.
        /// </summary>
        public bool IsTicketNumberAscending { get; set; }
        public bool IsTicketStatusAscending { get; set; }
        public bool IsVehicleIdNumberAcending { get; set; }
        public bool IsYearAscending { get; set; }
        public bool IsMakeAscending { get; set; }
        public bool IsModelAscending { get; set; }
        public bool IsBodyAscending { get; set; }
        public bool IsColorAscending { get; set; }

        #endregion
    }
}
