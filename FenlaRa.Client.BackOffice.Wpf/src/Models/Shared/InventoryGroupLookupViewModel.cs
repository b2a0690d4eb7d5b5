/*
 * Backs a pick-list dialog for inventory groups. On construction it loads every inventory-group
 * user-defined value from the back-office service in the background and wraps the list in a
 * filterable CollectionViewSource. It then fetches any groups whose ids arrive in AvailableOptions
 * so they can be pre-selected. The user narrows the list with a case-insensitive search on Text1,
 * copies entries into SelectedInventoryGroups one at a time or all at once, and removes the ones
 * flagged for deletion. Done sets Success and closes the view through the controller, and the id
 * lookup starts only from the first call's success callback.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class InventoryGroupLookupViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Held only while LoadSelectedInventoryGroups re-checks and adds a group, so the existence
        /// test and the Add happen as one step.
        /// </summary>
        private readonly object _listLock = new object();

        private CollectionViewSource _inventoryGroupListView;

        private bool _searchButtonIsEnabled;

        private string _searchString = string.Empty;

        private bool _showProgress;
        /// <summary>
        /// Starts as an empty collection, so the select-all, remove and pre-select paths can add to
        /// it without a null check; the setter replaces it without raising a change notification.
        /// </summary>
        private ObservableCollection<UserDefinedValuesDataModel> _selectedInventoryGroups = new ObservableCollection<UserDefinedValuesDataModel>();

        /// <summary>
        /// availableOptions carries previously chosen groups by GuidValue; null or empty means
        /// nothing is pre-selected.
        /// </summary>
        public InventoryGroupLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            // Assigned before the load starts because the load's callback chain reads
            // AvailableOptions to pick the pre-selected groups.
            AvailableOptions = availableOptions;
            // Created before ShowAllInventoryGroups, which clears and fills this same instance and
            // uses it as the CollectionViewSource source.
            InventoryGroups = new ObservableCollection<UserDefinedValuesDataModel>();

            ShowAllInventoryGroups();

            // Each caption is looked up in TextOptions by binding code with First, which throws
            // InvalidOperationException if that code has no entry.
            Actions.Add(new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.ButtonSelectAll).Text,
                false, (a, o) =>
                {
                    SelectAllInventoryGroups();
                }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll"));


            Actions.Add(new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.Done).Text,
                false, (a, o) =>
                {
                    OnDone();
                }));

            Actions.Add(new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.Cancel).Text,
                false, (a, o) =>
                {
                    this.Cancel();
                }));

            SearchCommand = new ViewAction(
               TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.Search).Text,
               false, (a, o) =>
               {
                   // Reassigning the filter makes the view re-evaluate every item against the
                   // current SearchString.
                   InventoryGroupListView.View.Filter = IsValueId;
               });

            ClearFilterAction = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.ClearFilter).Text,
                false, (action, o) =>
                {
                    ClearFilter();
                });

            RemoveSelectedInventoryGroupsCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.Remove).Text,
                false, (action, o) =>
                {
                    RemoveSelectedGroups();
                });
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        public ViewAction ClearFilterAction { get; set; }

        public CollectionViewSource InventoryGroupListView
        {
            get { return _inventoryGroupListView; }
            set
            {
                _inventoryGroupListView = value;
                NotifyChanged("InventoryGroupListView");
            }
        }

        public ObservableCollection<UserDefinedValuesDataModel> InventoryGroups { get; set; }

        /// <summary>
        /// Derived from ShowProgress and has no setter, so its change notice is raised by the
        /// ShowProgress setter.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                if (!ShowProgress)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public ViewAction RemoveSelectedInventoryGroupsCommand { get; set; }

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
                return TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.ToolTipSearchButton)
                    .Text;
            }
        }

        public ViewAction SearchCommand { get; set; }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // The length test uses the trimmed text but the stored value keeps its spaces: "
                // ab " trims to 2 characters and enables search, while " a " trims to 1 and
                // disables it. Trim expects a non-null value.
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

        public ObservableCollection<UserDefinedValuesDataModel> SelectedInventoryGroups
        {
            get { return _selectedInventoryGroups; }
            set { _selectedInventoryGroups = value; }
        }

        public bool ShowProgress
        {
            get { return _showProgress; }
            set
            {
                _showProgress = value;
                NotifyChanged("ShowProgress");
                // Raised here because ProgressVisibility is computed from this flag.
                NotifyChanged("ProgressVisibility");
            }
        }
        
        public bool Success { get; set; }

        public string ViewTitle
        {
            get
            {
                return
                    TextOptions.TextList.First(
                        t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.AddInventoryGroupsByCode).Text;
            }
        }

        public bool IsCancel { get; set; }

        private void ClearFilter()
        {
            // Going through the setter also disables the search button; the re-applied filter then
            // passes any StandardViewModel item whose Text1 is set, since every string contains
            // the empty string.
            SearchString = string.Empty;
            InventoryGroupListView.View.Filter = IsValueId;
        }

        /// <summary>
        /// Case-insensitive substring match of the item's Text1 against SearchString: Text1
        /// "Lumber" with search "UMB" lowers both to "lumber" and "umb" and passes. Items that are
        /// not StandardViewModel are filtered out.
        /// </summary>
        private bool IsValueId(object obj)
        {
            var model = obj as StandardViewModel;
            if (model == null)
                return false;

            if (model.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;

            return false;
        }

        private void LoadSelectedInventoryGroups()
        {
            // Only runs when there are pre-selected options to resolve.
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                AsyncWorker.Execute(() =>
                {
                    // Requests the groups for every option's GuidValue in one call.
                    return GetUserDefinedListByIds(new GetUserDefinedListByIdsRequest()
                    {
                        Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList()
                    });
                },
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var sourceInventoryGroup in response.UserDefinedListValuesQuickInformation)
                        {
                            // Groups already loaded by the full list are skipped; only ids missing
                            // from it are mapped and appended.
                            var inventoryGroupFound = InventoryGroups.FirstOrDefault(c => c.Id == sourceInventoryGroup.Id);
                            if (inventoryGroupFound == null)
                            {
                                lock (_listLock)
                                {
                                    var inventoryGroup = new UserDefinedValuesDataModel();
                                    Mapper.Map(sourceInventoryGroup, inventoryGroup);
                                    // Rechecked inside the lock so two additions of the same id
                                    // cannot both pass.
                                    var invGroupFound = InventoryGroups.Any(am => am.Id == inventoryGroup.Id);
                                    if (!invGroupFound)
                                        InventoryGroups.Add(inventoryGroup);
                                }
                            };
                        }

                        // Runs after the merge so options whose groups just arrived can be found
                        // in InventoryGroups.
                        SelectInventoryGroupsFromAvailableOptions();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
            }
        }

        /// <summary>
        /// Runs inside the background worker delegate. The service result is cast with as, and a
        /// null or differently typed result is replaced by ServiceHelper.PopulateNullResponse
        /// before returning.
        /// </summary>
        private static GetUserDefinedListByIdsResponse GetUserDefinedListByIds(GetUserDefinedListByIdsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListByIds(request)) as 
                GetUserDefinedListByIdsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListByIdsResponse>();

            return response;
        }

        private void OnDone()
        {
            // Set before closing so code that reacts to the close can read Success.
            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedGroups()
        {
            // Walks from the end so RemoveAt does not shift items not yet visited: with 3 items
            // flagged at indexes 2 and 0, index 2 is removed, index 1 is checked and kept, then
            // index 0 is removed.
            for (int i = SelectedInventoryGroups.Count - 1; i >= 0; i--)
            {
                if (SelectedInventoryGroups[i].IsInventoryGroupSelectedForDeletion)
                {
                    SelectedInventoryGroups.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Adds every group whose id is not already in SelectedInventoryGroups.
        /// </summary>
        private void SelectAllInventoryGroups()
        {
            foreach (var userDefinedValuesDataModel in InventoryGroups)
            {
                if (!SelectedInventoryGroups.Any(c => c.Id == userDefinedValuesDataModel.Id))
                    SelectedInventoryGroups.Add(userDefinedValuesDataModel);
            }
        }

        /// <summary>
        /// Adds the InventoryGroups entry matching each option's GuidValue, skipping options with
        /// no loaded group and ones already selected, so repeated calls add no duplicates.
        /// </summary>
        private void SelectInventoryGroupsFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    var doesAvailableOptionExistInInventoryGroups = InventoryGroups.Any(c => c.Id == availableOption.GuidValue);
                    var doesAvailableOptionExistInSelectedInventoryGroups = SelectedInventoryGroups.Any(c => c.Id == availableOption.GuidValue);
                    if (doesAvailableOptionExistInInventoryGroups && !doesAvailableOptionExistInSelectedInventoryGroups)
                    {
                        SelectedInventoryGroups.Add(InventoryGroups.FirstOrDefault(c => c.Id == availableOption.GuidValue));
                    }

                }
            }
        }

        /// <summary>
        /// Same null-replacement pattern as GetUserDefinedListByIds, here for the full list of
        /// values of one user-defined type.
        /// </summary>
        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(
         GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();

            return response;
        }

        private void ShowAllInventoryGroups()
        {
            // Goes through the SearchString setter, which also disables the search button.
            SearchString = "";
            // Turned off again in the completion callback after both success and failure.
            ShowProgress = true;
            AsyncWorker.Execute(() =>
                GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest()
                {
                    UserDefined = Service.Contracts.BackOffice.UserDefinedType.InventoryGroup
                }),
                   response =>
                   {
                       if (response.Success)
                       {
                           // Cleared before refilling so a repeated load replaces the list rather
                           // than appending to it.
                           InventoryGroups.Clear();
                           foreach (var sourceArea in response.UserDefinedListValues)
                           {
                               var model = new UserDefinedValuesDataModel();
                               Mapper.Map(sourceArea, model);
                               InventoryGroups.Add(model);
                           }

                           // Started only after the full list is loaded, so the id lookup merges
                           // into a populated collection.
                           LoadSelectedInventoryGroups();

                       }
                       else
                       {
                           MessageBoxHelper.ShowError(response.FailureInformation);
                       }

                       ShowProgress = false;
                   });

            // The view wraps the InventoryGroups instance itself, so items the callbacks add later
            // appear in it.
            InventoryGroupListView = new CollectionViewSource
            {
                Source = InventoryGroups
            };
        }
    }
 }
