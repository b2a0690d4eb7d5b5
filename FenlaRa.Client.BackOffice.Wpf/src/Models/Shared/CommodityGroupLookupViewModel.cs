/*
 * Backs a commodity-group picker: it loads every commodity group from the back-office service into
 * a filterable list and keeps a separate list of selected groups, pre-filled from any report
 * parameter options passed in. The constructor starts the full load, wires the actions, then
 * starts a second load of just the preselected ids. Both asynchronous callbacks add to
 * CommodityGroup under _listLock and skip Ids already present, so whichever finishes first, each
 * Id appears once. Done sets Success and closes the view, leaving Success and
 * SelectedCommodityGroup as the outcome.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class CommodityGroupLookupViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// A null or empty availableOptions means nothing is preselected. CommodityGroup must exist
        /// before ShowAllCommodityGroups clears it, and that call also creates
        /// CommodityGroupsListView, which the Search action dereferences when run.
        /// </summary>
        public CommodityGroupLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;
            CommodityGroup = new ObservableCollection<UserDefinedValuesDataModel>();
            ShowAllCommodityGroups();

            Actions.Add(new ViewAction("Select All", false, (a, o) => SelectAllCommodityGroups(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction("Done", false, (a, o) => OnDone()));
            Actions.Add(new ViewAction("Cancel", false, (a, o) => this.Cancel()));

            // Assigning the predicate makes the view re-filter, and IsValueId reads SearchString
            // at evaluation time, so each Search uses the current text.
            SearchCommand = new ViewAction("Search", false, (a, o) => CommodityGroupsListView.View.Filter = IsValueId);
            ClearFilterAction = new ViewAction("Clear", false, (action, o) => ClearFilter());
            RemoveSelectedCommodityGroupsCommand = new ViewAction("Remove Selected", false, (action, o) => RemoveSelectedCommodityGroups());
            
            LoadSelectedCommodityGroups();
        }

        #region Private Functions

        private void ClearFilter()
        {
            SearchString = string.Empty;
            // Reassigning the filter after emptying SearchString forces a re-filter, and an empty
            // string is contained in every Text1, so matching items all show again.
            CommodityGroupsListView.View.Filter = IsValueId;
        }

        /// <summary>
        /// Case-insensitive substring test: SearchString "ab" matches Text1 "Cabbage". An item that
        /// is not a StandardViewModel is filtered out.
        /// </summary>
        private bool IsValueId(object obj)
        {
            var commodityGroup = obj as StandardViewModel;
            if (commodityGroup == null) return false;

            if (commodityGroup.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;

            return false;
        }

        /// <summary>
        /// A null result from the service call, or one that is not this response type, is swapped
        /// for the helper's populated failure response, so the callback is not handed a null from
        /// the cast.
        /// </summary>
        private static GetUserDefinedListByIdsResponse GetUserDefinedListByIds(GetUserDefinedListByIdsRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetUserDefinedListByIds(request)) as GetUserDefinedListByIdsResponse;
            if (response == null)
            {
                // This is an error!
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListByIdsResponse>();
            }
            return response;
        }

        private void LoadSelectedCommodityGroups()
        {
            // With no options there are no ids to fetch and nothing to preselect.
            if (AvailableOptions == null || !AvailableOptions.Any()) return;

            AsyncWorker.Execute(() => GetUserDefinedListByIds(new GetUserDefinedListByIdsRequest
            {
                Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList()
            }), (response) =>
            {
                if (response.Success)
                {

                    foreach (var sourceCommodityGroup in response.UserDefinedListValuesQuickInformation)
                    {
                        // Skips groups that the full list load has already added.
                        if (CommodityGroup.FirstOrDefault((c => c.Id == sourceCommodityGroup.Id)) != null) continue;
                        lock (_listLock)
                        {
                            var commodityGroup = new UserDefinedValuesDataModel();
                            Mapper.Map(sourceCommodityGroup, commodityGroup);
                            // The Id is checked again inside the lock so that an item added by the
                            // other load's callback in the meantime is not duplicated.
                            if (!CommodityGroup.Any(am => am.Id == commodityGroup.Id))
                                CommodityGroup.Add(commodityGroup);
                        }
                    }

                    // Runs only after the merge, because only Ids present in CommodityGroup can be
                    // selected.
                    SelectCommodityGroupsFromAvailableOptions();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private void OnDone()
        {
            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedCommodityGroups()
        {
            // Walks backwards so that RemoveAt does not shift the indices still to be visited.
            for (var i = SelectedCommodityGroup.Count - 1; i >= 0; i--)
            {
                if (SelectedCommodityGroup[i].IsAccountManagerSelectedForDeletion)
                    SelectedCommodityGroup.RemoveAt(i);
            }
        }

        private void SelectCommodityGroupsFromAvailableOptions()
        {
            if (AvailableOptions == null || !AvailableOptions.Any()) return;

            foreach (var availableOption in AvailableOptions)
            {
                // An option is added only if its GuidValue was loaded and is not already selected.
                // For example, with options {A, B}, A loaded and B missing, only A is added.
                var itemExists = CommodityGroup.Any(c => c.Id == availableOption.GuidValue);
                var notSelected = SelectedCommodityGroup.Any(c => c.Id == availableOption.GuidValue) == false;
                if (itemExists && notSelected)
                {
                    SelectedCommodityGroup.Add(CommodityGroup.FirstOrDefault(c => c.Id == availableOption.GuidValue));
                }
            }
        }

        private void SelectAllCommodityGroups()
        {
            // Keeps existing selections and their order, and appends the loaded items that are not
            // yet in the selected list.
            foreach (var item in CommodityGroup)
            {
                if (!SelectedCommodityGroup.Contains(item))
                    SelectedCommodityGroup.Add(item);
            }
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;
            if (response == null)
            {
                // This is an error!
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
            }
            return response;
        }

        /// <summary>
        /// Resets the list and the search text and shows progress before requesting all values of
        /// the commodity-group type.
        /// </summary>
        private void ShowAllCommodityGroups()
        {
            CommodityGroup.Clear();
            SearchString = "";
            ShowProgress = true;
            AsyncWorker.Execute(() => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
            {
                UserDefined = UserDefinedType.CommodityGroup
            }), (response) =>
            {
                if (response.Success)
                {
                    foreach (var sourceCommodityGroup in response.UserDefinedListValues)
                    {
                        lock (_listLock)
                        {
                            var newCommodityGroup = new UserDefinedValuesDataModel();
                            Mapper.Map(sourceCommodityGroup, newCommodityGroup);
                            // The same Id guard as the preselection load, so the two loads can
                            // complete in either order.
                            if (CommodityGroup.All(am => am.Id != newCommodityGroup.Id))
                                CommodityGroup.Add(newCommodityGroup);
                        }

                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }

                // Progress is hidden on failure as well as on success.
                ShowProgress = false;
            });
            // The view source is built at once over the same collection, before the response
            // arrives, so items added later appear through it.
            CommodityGroupsListView = new CollectionViewSource { Source = CommodityGroup };
        }

        #endregion

        /// <summary>
        /// Starts as an empty collection. Its setter raises no change notification.
        /// </summary>
        private ObservableCollection<UserDefinedValuesDataModel> _selectedCommodityGroup = new ObservableCollection<UserDefinedValuesDataModel>();
        private CollectionViewSource _commodityGroupsListView;
        public CollectionViewSource CommodityGroupsListView
        {
            get { return _commodityGroupsListView; }
            set
            {
                _commodityGroupsListView = value;
                NotifyChanged("CommodityGroupsListView");
            }
        }

        /// <summary>
        /// Guards the additions that both load callbacks make to CommodityGroup.
        /// </summary>
        private readonly object _listLock = new object();

        public ObservableCollection<UserDefinedValuesDataModel> CommodityGroup { get; set; }

        public ObservableCollection<UserDefinedValuesDataModel> SelectedCommodityGroup
        {
            get { return _selectedCommodityGroup; }
            set { _selectedCommodityGroup = value; }
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        private bool _showProgress;
        /// <summary>
        /// ProgressVisibility is derived from this value, so both change notifications are raised.
        /// </summary>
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

        public Visibility ProgressVisibility
        {
            get { return ShowProgress ? Visibility.Visible : Visibility.Collapsed; }
        }

        public ViewAction SearchCommand { get; set; }

        private string _searchString = string.Empty;
        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // The text is stored untrimmed either way, and only the button state depends on
                // the trimmed length: " a " trims to length 1 and disables the button, while "ab"
                // enables it.
                if (value.Trim().Length < 2)
                {
                    //Keep it disabled 
                    SearchButtonIsEnabled = false;
                    //Keep sycning view with viewModel 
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

        private bool _searchButtonIsEnabled;
        /// <summary>
        /// Raises a change notification so a bound Search button follows the state that
        /// SearchString sets.
        /// </summary>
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
            get { return "Please enter a value in the SearchBox \n to activate button"; }
        }

        public ViewAction RemoveSelectedCommodityGroupsCommand { get; set; }
        public ViewAction ClearFilterAction { get; set; }

        public ViewAction SelectCommand { get; set; }

        /// <summary>
        /// Set to true only by OnDone; Cancel leaves it unchanged.
        /// </summary>
        public bool Success { get; set; }
        public bool IsCancel { get; set; }
    }
}
