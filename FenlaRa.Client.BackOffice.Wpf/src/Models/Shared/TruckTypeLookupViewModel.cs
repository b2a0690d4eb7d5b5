/*
 * Runs a dialog for picking truck types. On construction it loads the full list of types from the
 * back-office service into TruckTypes. When AvailableOptions has entries, it also loads those
 * types by id and pre-selects them in SelectedTruckTypes. Both loads go through AsyncWorker and
 * add to the same collection, checking Id under a shared lock, so neither order of completion
 * leaves duplicate entries. TruckTypeListView wraps TruckTypes so searching can filter the visible
 * list by a case-insensitive substring. The dialog's actions select all, remove flagged
 * selections, confirm by setting Success and closing, or cancel.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class TruckTypeLookupViewModel : ViewModel, IViewModelExtended
    {
        #region Private Fields

        /// <summary>
        /// Backing field for TruckTypeListView; ShowAllTruckTypes replaces it with a new
        /// CollectionViewSource each time it runs.
        /// </summary>
        private CollectionViewSource _inventoryGroupListView;
        private bool _searchButtonIsEnabled;
        private bool _showProgress;

        /// <summary>
        /// Guards the check-then-add on TruckTypes in both service callbacks, so a type returned by
        /// both the full-list load and the by-id load is added once.
        /// </summary>
        private readonly object _listLock = new object();

        private string _searchString = string.Empty;
        private ObservableCollection<UserDefinedValuesDataModel> _selectedTruckTypes = new ObservableCollection<UserDefinedValuesDataModel>();

        #endregion Private Fields

        #region Public Constructors

        public TruckTypeLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;
            TruckTypes = new ObservableCollection<UserDefinedValuesDataModel>();
            // TruckTypeListView exists from here on. SearchCommand and ClearFilterAction rely on
            // that when they set View.Filter.
            ShowAllTruckTypes();

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text, false, (a, o) => { SelectAllTruckTypes(); }, signature: "CODE.Framework-Icon-SelectAll"));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text, false, (a, o) => { OnDone(); }));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ButtonCancel).Text, false, (a, o) => { this.Cancel(); }));

            // Assigning a Filter delegate makes the view re-evaluate every item against the
            // current SearchString.
            SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text, false, (a, o) => { TruckTypeListView.View.Filter = IsValueId; });

            ClearFilterAction = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearSearchFilter).Text, false, (action, o) => { ClearFilter(); });

            RemoveSelectedTypeCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveFromSelection).Text, false, (action, o) => RemoveSelectedGroups());

            // Runs after ShowAllTruckTypes, so both loads can be in flight at once. It returns at
            // once when no options were passed.
            LoadSelectedTruckTypes(); //will do select for us if we need to.
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        public ViewAction ClearFilterAction { get; set; }

        public CollectionViewSource TruckTypeListView
        {
            get { return _inventoryGroupListView; }
            set
            {
                _inventoryGroupListView = value;
                NotifyChanged("TruckTypeListView");
            }
        }

        public ObservableCollection<UserDefinedValuesDataModel> TruckTypes { get; set; }

        public Visibility ProgressVisibility
        {
            get
            {
                // Derived from ShowProgress and has no setter, which is why the ShowProgress
                // setter also raises change notification for this property.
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
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SearchForValues).Text; }
        }

        public ViewAction SearchCommand { get; set; }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Fewer than two non-blank characters disables searching. For example, " a " trims
                // to "a" (length 1) and disables the button, while "ab" enables it. Either way the
                // raw, untrimmed value is stored and announced.
                if (value.Trim().Length < 2)
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged("SearchString");
                    return;
                }

                SearchButtonIsEnabled = true;
                _searchString = value;
                NotifyChanged("SearchString");
            }
        }

        public ViewAction SelectCommand { get; set; }

        public ObservableCollection<UserDefinedValuesDataModel> SelectedTruckTypes
        {
            get { return _selectedTruckTypes; }
            set { _selectedTruckTypes = value; }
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

        public bool Success
        {
            get;
            set;
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectTruckType).Text; }
        }

        public bool IsCancel { get; set; }

        #endregion Public Constructors

        #region Private Methods

        private void ClearFilter()
        {
            SearchString = string.Empty;
            // With SearchString now empty, every StandardViewModel item passes the filter, because
            // Contains("") is true.
            TruckTypeListView.View.Filter = IsValueId;
        }

        private bool IsValueId(object obj)
        {
            // Items that are not a StandardViewModel never pass the filter.
            var item = obj as StandardViewModel;
            if (item == null) return false;

            // Case-insensitive substring match on Text1: a SearchString of "VAN" matches "Box van"
            // because both sides are lowered before comparing.
            if (item.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;

            return false;
        }

        private static GetTruckTypeByIdsResponse GetTruckTypeByIds(GetTruckTypeByIdsRequest request)
        {
            // The as-cast yields null both when the call returns nothing and when it returns
            // another type. In either case the caller gets the result of PopulateNullResponse
            // instead.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckTypeByIds(request)) as GetTruckTypeByIdsResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetTruckTypeByIdsResponse>();
        }

        private void LoadSelectedTruckTypes()
        {
            // With no pre-selected options there is nothing to fetch or select.
            if (AvailableOptions == null || !AvailableOptions.Any())
                return;

            // Requests only the types whose ids appear in AvailableOptions (their GuidValue), so
            // the pre-selection does not wait on the full-list load.
            AsyncWorker.Execute(() => GetTruckTypeByIds(new GetTruckTypeByIdsRequest
            {
                Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList()
            }), delegate (GetTruckTypeByIdsResponse response)
            {
                if (response.Success)
                {
                    foreach (var type in response.TruckTypes)
                    {
                        // Skips types the full-list load already added; the same test is repeated
                        // under the lock before the add.
                        if (TruckTypes.FirstOrDefault(c => c.Id == type.Id) == null)
                        {
                            lock (_listLock)
                            {
                                var typegroup = new UserDefinedValuesDataModel
                                {
                                    Id = type.Id,
                                    CodeValue = type.Description,
                                    Description = type.Description
                                };
                                if (TruckTypes.All(am => am.Id != typegroup.Id))
                                {
                                    TruckTypes.Add(typegroup);
                                }
                            }
                        }
                    }

                    // Selection runs only after the fetched types are in TruckTypes, because
                    // SelectTruckTypesFromAvailableOptions picks only ids already present there.
                    SelectTruckTypesFromAvailableOptions();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private void OnDone()
        {
            // Set before closing, so it is already true when the view closes; the Cancel path does
            // not set it here.
            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedGroups()
        {
            // Walks backwards so RemoveAt does not shift items not yet checked. For example, with
            // flagged items at 1 and 2, removing 2 and then 1 leaves index 0 in place.
            for (var i = SelectedTruckTypes.Count - 1; i >= 0; i--)
            {
                if (SelectedTruckTypes[i].IsTruckTypeSelectedForDeletion)
                {
                    SelectedTruckTypes.RemoveAt(i);
                }
            }
        }

        private void SelectAllTruckTypes()
        {
            // Only types loaded at the moment of the call are added; types arriving later from a
            // load still in progress are not.
            foreach (var invGroup in TruckTypes)
            {
                SelectedTruckTypes.Add(invGroup);
            }
        }

        private void SelectTruckTypesFromAvailableOptions()
        {
            if (AvailableOptions == null || !AvailableOptions.Any())
                return;

            foreach (var availableOption in AvailableOptions)
            {
                // An option is selected only if its type is loaded and not already selected, so
                // repeating this call adds no duplicates.
                var exists = TruckTypes.Any(c => c.Id == availableOption.GuidValue);
                var exists2 = SelectedTruckTypes.Any(c => c.Id == availableOption.GuidValue);
                if (exists && !exists2)
                {
                    // Adds the same instance held in TruckTypes, so the selection refers to the
                    // listed object.
                    SelectedTruckTypes.Add(TruckTypes.FirstOrDefault(c => c.Id == availableOption.GuidValue));
                }
            }
        }

        private static GetTruckTypeListResponse GetTruckTypeList(GetTruckTypeListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckTypeList(request)) as GetTruckTypeListResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetTruckTypeListResponse>();
        }

        private void ShowAllTruckTypes()
        {
            // Resetting SearchString to empty also disables the search button through its setter.
            TruckTypes.Clear();
            SearchString = "";
            ShowProgress = true;
            AsyncWorker.Execute(() => GetTruckTypeList(new GetTruckTypeListRequest()), delegate (GetTruckTypeListResponse response)
            {
                if (response.Success)
                {
                    foreach (var dataModel in response.TruckTypes.Select(truckTypeInformation => new UserDefinedValuesDataModel
                    {
                        Id = truckTypeInformation.Id,
                        CodeValue = truckTypeInformation.Description,
                        Description = truckTypeInformation.Description
                    }))
                    {
                        lock (_listLock)
                        {
                            // Skips ids already added, for example by the by-id load if it
                            // finished first.
                            if (TruckTypes.All(am => am.Id != dataModel.Id))
                            {
                                TruckTypes.Add(dataModel);
                            }
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }

                // Progress is hidden on both the success and the failure path.
                ShowProgress = false;
            });

            // The view is created at once, before the load completes. Because TruckTypes is an
            // ObservableCollection, items added later in the callback still appear in the view.
            TruckTypeListView = new CollectionViewSource
            {
                Source = TruckTypes
            };
        }

        #endregion Private Methods
    }
}
