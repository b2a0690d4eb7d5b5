/*
 * Backs a dialog where the user picks drivers from the yards whose ids it is given, and marks
 * those in a second list of selected drivers. The constructor starts two background loads that
 * both fill the shared Drivers collection: one gets every driver of the yards, the other gets the
 * drivers behind the preselected report options. Each load skips ids already in Drivers, so the
 * two can finish in either order without duplicates. When the preselected drivers arrive they are
 * copied into SelectedDrivers. The view filters Drivers through DriverListView, and OnDone sets
 * Success before closing so the caller can read the outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class DriverLookupViewModel : ViewModel, IViewModelExtended
    {
        private string _searchString = string.Empty;
        private List<Guid> _yardIds;
        /// <summary>
        /// Initialized here so the select, remove and preselect steps can add to it before any view
        /// assigns it; the setter raises no change notification.
        /// </summary>
        private ObservableCollection<UserDefinedValuesDataModel> _selectedDrivers = new ObservableCollection<UserDefinedValuesDataModel>();
        private CollectionViewSource _inventoryGroupListView;
        private bool _searchButtonIsEnabled;
        private bool _showProgress;
        /// <summary>
        /// Guards the preselect load's adds to Drivers, which run in the AsyncWorker completion
        /// callback.
        /// </summary>
        private readonly object _listLock = new object();

        /// <summary>
        /// Both loads start here, before the actions exist, and run in the background.
        /// DriverListView is assigned inside ShowAllDrivers, so it is set before SearchCommand or
        /// ClearFilterAction can touch its View.
        /// </summary>
        public DriverLookupViewModel(List<Guid> ids, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            _yardIds = ids;
            AvailableOptions = availableOptions;

            Drivers = new ObservableCollection<UserDefinedValuesDataModel>();
            ShowAllDrivers();

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text, execute: (a, o) => SelectAllDrivers(), brushResourceKey: "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Done).Text, execute: (a, o) => OnDone()));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, execute: (a, o) => this.Cancel()));

            // Assigning Filter makes the view re-run IsValueId over every item, so each click
            // applies the current SearchString.
            SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text, execute: (a, o) => DriverListView.View.Filter = IsValueId);
            ClearFilterAction = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearFilter).Text, execute: (action, o) => ClearFilter());
            RemoveSelectedTypeCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveSelected).Text, execute: (action, o) => RemoveSelectedGroups());

            LoadSelectedDrivers();
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        public ViewAction ClearFilterAction { get; set; }

        public CollectionViewSource DriverListView
        {
            get { return _inventoryGroupListView; }
            set
            {
                _inventoryGroupListView = value;
                NotifyChanged("DriverListView");
            }
        }

        public ObservableCollection<UserDefinedValuesDataModel> Drivers { get; set; }

        /// <summary>
        /// Derived from ShowProgress, so the ShowProgress setter raises this name's notification
        /// too.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                return ShowProgress ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        public ViewAction RemoveSelectedTypeCommand { get; set; }

        public bool SearchButtonIsEnabled
        {
            get { return _searchButtonIsEnabled; }
            set
            {
                _searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }

        public string SearchButtonToolTip
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SearchHint).Text;
            }
        }

        public ViewAction SearchCommand { get; set; }

        /// <summary>
        /// Search is enabled only when the trimmed text has at least two characters: " a " trims to
        /// "a" (length 1) and disables it, while "ab" enables it. The text is stored untrimmed
        /// either way.
        /// </summary>
        public string SearchString
        {
            get { return _searchString; }
            set
            {
                if (value.Trim().Length < 2)
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged("SearchString");
                }
                else
                {
                    SearchButtonIsEnabled = true;
                    _searchString = value;
                    NotifyChanged("SearchString");
                }
            }
        }

        public ViewAction SelectCommand { get; set; }

        public ObservableCollection<UserDefinedValuesDataModel> SelectedDrivers
        {
            get { return _selectedDrivers; }
            set
            {
                _selectedDrivers = value;
            }
        }

        public bool ShowProgress
        {
            get { return _showProgress; }
            set
            {
                _showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }

        public bool Success { get; set; }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectDrivers).Text; }
        }

        public bool IsCancel { get; set; }

        /// <summary>
        /// SearchString is cleared before the filter is re-applied, so IsValueId sees an empty
        /// string, which Contains matches for every item that has Text1.
        /// </summary>
        private void ClearFilter()
        {
            SearchString = string.Empty;
            DriverListView.View.Filter = IsValueId;
        }

        /// <summary>
        /// Filter predicate for DriverListView. Items that are not StandardViewModel are hidden.
        /// Otherwise it does a case-insensitive substring test of Text1 against SearchString, e.g.
        /// "ith" matches "Smith, Ann".
        /// </summary>
        private bool IsValueId(object obj)
        {
            var driver = obj as StandardViewModel;

            if (driver == null)
            {
                return false;
            }

            if (driver.Text1.ToLower().Contains(SearchString.ToLower()))
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// The "as" cast turns an unexpected result type into null. Like a null reply, that is
        /// replaced with PopulateNullResponse, so callers can read Success without a null check.
        /// </summary>
        private static GetDriverByIdsResponse GetDriverByIds(GetDriverByIdsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDriverByIds(request)) as GetDriverByIdsResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetDriverByIdsResponse>();
            }

            return response;
        }

        /// <summary>
        /// Does nothing when there are no preselected options. Otherwise it requests the drivers
        /// for the options' GuidValue ids, adds the ones that are missing to Drivers, and then
        /// marks them selected.
        /// </summary>
        private void LoadSelectedDrivers()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                AsyncWorker.Execute(() => GetDriverByIds(new GetDriverByIdsRequest() {Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList()}),
                        response =>
                        {
                            if (response.Success)
                            {
                                foreach (var type in response.Drivers)
                                {
                                    // Ids are checked again inside the lock, because the
                                    // yard-driver load may have added the same driver meanwhile.
                                    if (Drivers.FirstOrDefault(c => c.Id == type.Id) == null)
                                    {
                                        lock (_listLock)
                                        {
                                            var typegroup = new UserDefinedValuesDataModel
                                            {
                                                Id = type.Id,
                                                CodeValue = type.LastName + ", " + type.FirstName,
                                                Description = type.EmployeeNumber
                                            };
                                            if (Drivers.All(am => am.Id != typegroup.Id))
                                            {
                                                Drivers.Add(typegroup);
                                            }
                                        }
                                    }
                                }

                                // This runs only after the adds, so each option's driver is
                                // already in Drivers and can be found.
                                SelectDriversFromAvailableOptions();
                            }
                            else
                            {
                                MessageBoxHelper.ShowError(response.FailureInformation);
                            }
                        }, this);
            }
        }

        /// <summary>
        /// Success is set before the close so that code reacting to the close sees the dialog as
        /// confirmed.
        /// </summary>
        private void OnDone()
        {
            Success = true;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift unvisited items. Going forwards over [A,
        /// B], both flagged, removing A at index 0 moves B to 0 while i moves to 1, and B would be
        /// missed.
        /// </summary>
        private void RemoveSelectedGroups()
        {
            for (var i = SelectedDrivers.Count - 1; i >= 0; i--)
            {
                if (SelectedDrivers[i].IsDriverSelectedForDeletion)
                    SelectedDrivers.RemoveAt(i);
            }
        }

        /// <summary>
        /// Adds each loaded driver not already present; Contains compares with Equals, so an equal
        /// object already in the list is not added twice.
        /// </summary>
        private void SelectAllDrivers()
        {
            foreach (var driver in Drivers)
            {
                if (!SelectedDrivers.Contains(driver))
                    SelectedDrivers.Add(driver);
            }
        }

        /// <summary>
        /// Each option id is selected only if that driver is loaded in Drivers and not yet in
        /// SelectedDrivers. Options whose driver was not returned are skipped.
        /// </summary>
        private void SelectDriversFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    var isAvailable = Drivers.Any(c => c.Id == availableOption.GuidValue);
                    var isAlreadySelected = SelectedDrivers.Any(c => c.Id == availableOption.GuidValue);
                    
                    if(isAvailable && !isAlreadySelected)
                        SelectedDrivers.Add(Drivers.FirstOrDefault(c=>c.Id == availableOption.GuidValue));
                }
            }
        }

        /// <summary>
        /// The same null-response handling as GetDriverByIds, for the yard driver list.
        /// </summary>
        private static GetDriverListResponse GetDispatchDriverList(GetDriverListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDriverList(request)) as GetDriverListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetDriverListResponse>();
            }

            return response;
        }

        /// <summary>
        /// Drivers is cleared in place rather than replaced, so the instance the preselect load
        /// adds to stays the one the view shows. Setting SearchString to "" also disables the
        /// search button.
        /// </summary>
        private void ShowAllDrivers()
        {
            Drivers.Clear();
            SearchString = "";
            ShowProgress = true;
            AsyncWorker.Execute(() => GetDispatchDriverList(new GetDriverListRequest() { YardIds = _yardIds }),
                    response =>
                    {
                        if (response.Success)
                        {
                            foreach (var type in response.Drivers)
                            {
                                var driverList = new UserDefinedValuesDataModel
                                {
                                    Id = type.Id,
                                    CodeValue = type.LastName + ", " + type.FirstName,
                                    Description = type.EmployeeNumber
                                };
                                // This skips ids the preselect load may have added first, and also
                                // duplicates within the response.
                                if (Drivers.All(am => am.Id != driverList.Id))
                                {
                                    Drivers.Add(driverList);
                                }
                            }
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }

                        // The progress indicator is hidden on both success and failure.
                        ShowProgress = false;
                    });
            // Built right after the load starts, not in the callback. Its Source is the live
            // Drivers collection, so drivers added later appear through its change notifications.
            DriverListView = new CollectionViewSource
            {
                Source = Drivers
            };
        }
    }
}
