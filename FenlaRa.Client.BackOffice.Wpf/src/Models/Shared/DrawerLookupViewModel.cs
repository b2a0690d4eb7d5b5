/*
 * Backs a drawer-picking dialog. It loads the drawers of the given yards into Drawers, lets the
 * user filter them by search text, and moves chosen ones into SelectedDrawers. Success records
 * whether the dialog ended through Done. Construction starts two service calls on AsyncWorker: one
 * fetches drawers by yard, and the other fetches the drawers named by AvailableOptions, adds any
 * not yet listed, and then preselects them. DrawerListView wraps Drawers for the view, and the
 * search and clear commands reset its filter.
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
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class DrawerLookupViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Taken around each add to Drawers in both load callbacks; the duplicate-id check before
        /// each add runs outside the lock.
        /// </summary>
        private readonly object _listLock = new object();

        /// <summary>
        /// Both constructors only forward to Initialize, so they share one setup path.
        /// </summary>
        public DrawerLookupViewModel(List<Guid> yards = null)
        {
            Initialize(yards, null);
        }

        /// <summary>
        /// AvailableOptions supplies the GuidValue ids to fetch and preselect; when it is null or
        /// empty, that load is skipped.
        /// </summary>
        public DrawerLookupViewModel(List<Guid> yards = null,
            ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            Initialize(yards, availableOptions);
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }
        public bool IsCancel { get; set; }
        public ViewAction ClearFilterAction { get; set; }
        private CollectionViewSource _drawerListView;

        public CollectionViewSource DrawerListView
        {
            get { return _drawerListView; }
            set
            {
                _drawerListView = value;
                base.NotifyChanged(() => DrawerListView);
            }
        }

        public ObservableCollection<UserDefinedValuesDataModel> Drawers { get; set; }

        /// <summary>
        /// Derived from ShowProgress, whose setter raises change notification for both properties,
        /// because this one has no setter of its own.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                if (ShowProgress == false)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public ViewAction RemoveSelectedTypeCommand { get; set; }
        private bool _searchButtonIsEnabled;

        public bool SearchButtonIsEnabled
        {
            get { return _searchButtonIsEnabled; }
            set
            {
                _searchButtonIsEnabled = value;
                base.NotifyChanged(() => SearchButtonIsEnabled);
            }
        }

        public string SearchButtonToolTip
        {
            get { return "Please enter a value in the SearchBox \n to activate button"; }
        }

        public ViewAction SearchCommand { get; set; }

        private string _searchString = string.Empty;

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // The button is enabled only when the trimmed text has at least SearchStringLen
                // (2) characters. " a " trims to "a", length 1, so the button stays disabled,
                // while "ab" enables it. The text itself is stored either way.
                if (value.Trim().Length < SearchStringLen)
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged(() => SearchString);
                    return;
                }

                SearchButtonIsEnabled = true;
                _searchString = value;
                NotifyChanged(() => SearchString);
            }
        }


        public ViewAction SelectCommand { get; set; }

        /// <summary>
        /// Starts empty; SelectAllDrawers and the preselection after the ids load add to it, and
        /// RemoveSelectedDrawers removes from it item by item.
        /// </summary>
        private ObservableCollection<UserDefinedValuesDataModel> _selectedDrawers = new ObservableCollection<UserDefinedValuesDataModel>();

        public ObservableCollection<UserDefinedValuesDataModel> SelectedDrawers
        {
            get { return _selectedDrawers; }
            set
            {
                _selectedDrawers = value;
            }
        }
        private bool _showProgress;

        public bool ShowProgress
        {
            get { return _showProgress; }
            set
            {
                _showProgress = value;
                NotifyChanged(() => ShowProgress);
                NotifyChanged(() => ProgressVisibility);
            }
        }

        public bool Success { get; set; }

        private void ClearFilter()
        {
            SearchString = string.Empty;
            // Reapplying the filter after emptying SearchString makes the view re-run IsValueId;
            // an empty search text is contained in any Text1, so every StandardViewModel item
            // shows again.
            DrawerListView.View.Filter = IsValueId;
        }

        private void Initialize(List<Guid> yards, ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            AvailableOptions = availableOptions;
            Drawers = new ObservableCollection<UserDefinedValuesDataModel>();
            ShowAllDrawers(yards);

            // Select All, Done and Cancel go into the framework's Actions list; the search, clear
            // and remove commands are kept as properties for the view to bind.
            Actions.Add(new ViewAction("Select All", false, (action, o) => { SelectAllDrawers(); },
                brushResourceKey: "CODE.Framework-Icon-SelectAll"));

            Actions.Add(new ViewAction("Done", false, (action, o) => { OnDone(); }));

            Actions.Add(new ViewAction("Cancel", false, (action, o) => { this.Cancel(null); }));


            // Setting Filter again, even to the same predicate, makes the view refresh and re-run
            // IsValueId with the current SearchString.
            SearchCommand = new ViewAction("Search", false, (action, o) => { DrawerListView.View.Filter = IsValueId; });

            ClearFilterAction = new ViewAction("Clear", false, (action, o) => { ClearFilter(); });

            RemoveSelectedTypeCommand = new ViewAction("Remove Selected", false, (action, o) => { RemoveSelectedDrawers(); });


            // Called after ShowAllDrawers has started its load, so the two service calls run side
            // by side and may finish in either order.
            LoadSelectedDrawers();
        }

        /// <summary>
        /// Keeps an item only if it is a StandardViewModel whose Text1 contains SearchString,
        /// ignoring case. With SearchString "ab", a Text1 of "Cabinet" passes; any other object
        /// type is filtered out.
        /// </summary>
        private bool IsValueId(object obj)
        {
            var val = obj as StandardViewModel;

            if (val == null)
            {
                return false;
            }

            if (val.Text1.ToLower().Contains(SearchString.ToLower()))
            {
                return true;
            }

            return false;
        }

        private static GetDrawerListByIdsResponse GetDrawerListByIds(GetDrawerListByIdsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetDrawerListByIds(request)) as GetDrawerListByIdsResponse;

            // A null service result is replaced by PopulateNullResponse, so the callback can read
            // Success without a null check.
            return response ?? ServiceHelper.PopulateNullResponse<GetDrawerListByIdsResponse>();
        }

        private void LoadSelectedDrawers()
        {
            // Without options there is nothing to fetch or preselect, so no call is made.
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                AsyncWorker.Execute(
                    () =>
                        GetDrawerListByIds(new GetDrawerListByIdsRequest
                        {
                            DrawerIds = AvailableOptions.Select(ao => ao.GuidValue).ToList()
                        }),
                    (GetDrawerListByIdsResponse response) =>
                    {
                        if (response.Success)
                        {
                            foreach (DrawerListInformation sourceDrawer in response.DrawersInformation)
                            {
                                // Skips ids already present in Drawers, for example ones the yard
                                // load added first.
                                if (Drawers.FirstOrDefault(c => c.Id == sourceDrawer.Id) == null)
                                {
                                    lock (_listLock)
                                    {
                                        Drawers.Add(new UserDefinedValuesDataModel
                                        {
                                            Id = sourceDrawer.Id,
                                            CodeValue = sourceDrawer.DrawerName
                                        });
                                    }
                                }
                            }

                            // Runs only after the fetched drawers have been added, so each
                            // returned option id can be found in Drawers to select.
                            SelectDrawersFromAvailableOptions();
                        }
                        else
                        {
                            // On failure, the error is shown and no drawer is preselected.
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
            }
        }

        private void OnDone()
        {
            // Success marks that the dialog ended through Done, after which the caller can read
            // SelectedDrawers.
            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedDrawers()
        {
            // Walks backwards so RemoveAt does not shift items not yet visited. With three items
            // flagged at 1 and 2, index 2 goes first, then index 1, and index 0 remains.
            for (int i = SelectedDrawers.Count - 1; i >= 0; i--)
            {
                if (SelectedDrawers[i].IsDrawerSelectedForDeletion)
                {
                    SelectedDrawers.RemoveAt(i);
                }
            }
        }

        private void SelectAllDrawers()
        {
            // Appends every drawer currently in Drawers; drawers still being loaded at that moment
            // are not included.
            foreach (UserDefinedValuesDataModel drawer in Drawers)
            {
                SelectedDrawers.Add(drawer);
            }
        }

        private void SelectDrawersFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (ReportParameterOptionViewModel availableOption in AvailableOptions)
                {
                    bool drawerExists = Drawers.Any(c => c.Id == availableOption.GuidValue);

                    bool isAlreadySelected =
                        SelectedDrawers.Any(
                            c => c.Id == availableOption.GuidValue);

                    // An option is selected only when its drawer is loaded and not already in
                    // SelectedDrawers, so a repeated run adds nothing twice.
                    if (drawerExists && !isAlreadySelected)
                    {
                        SelectedDrawers.Add(Drawers.FirstOrDefault(
                            c => c.Id == availableOption.GuidValue));
                    }
                }
            }
        }


        #region Private Properties
        /// <summary>
        /// Minimum trimmed length of SearchString that enables the search button.
        /// </summary>
        private const int SearchStringLen = 2;
        #endregion Private Properties

        #region Private Methods
        private static GetDrawersByYardResponse GetDrawersByYard(GetDrawersByYardRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetDrawersByYard(request)) as GetDrawersByYardResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetDrawersByYardResponse>();
        }

        private void ShowAllDrawers(List<Guid> yardids)
        {
            // A null or empty yard list falls back to YardOptions.YardId; an empty list passed in
            // gets that id added to the list itself.
            if (yardids == null)
            {
                yardids = new List<Guid>();
            }

            if (!yardids.Any())
            {
                yardids.Add(YardOptions.YardId);
            }

            Drawers.Clear();
            // Resetting SearchString disables the search button until new text is typed.
            SearchString = "";
            ShowProgress = true;
            AsyncWorker.Execute(
                () =>
                    GetDrawersByYard(new GetDrawersByYardRequest
                    {
                        YardIds = yardids,
                        DrawerStatus = -1
                    }),
                (GetDrawersByYardResponse response) =>
                {
                    // Progress is hidden whether or not the call succeeded; a failed response adds
                    // nothing and shows no message.
                    ShowProgress = false;
                    if (response.Success)
                    {
                        foreach (DrawerListInformation drawer in response.DrawerList)
                        {
                            if (Drawers.FirstOrDefault(c => c.Id == drawer.Id) == null)
                            {
                                lock (_listLock)
                                {
                                    Drawers.Add(new UserDefinedValuesDataModel
                                    {
                                        Id = drawer.Id,
                                        CodeValue = drawer.DrawerName
                                    });
                                }
                            }
                        }
                    }
                }, this);

            // The view source is created right after the call starts, so it wraps a Drawers list
            // that may still be empty. Because Drawers is an ObservableCollection, drawers added
            // later by either callback appear in the view.
            DrawerListView = new CollectionViewSource { Source = Drawers };
        }
        #endregion Private Methods

    }
}
