/*
 * Backs a dialog where the user searches inventory parts, picks several of them, and closes it
 * with a select or a cancel action. Both constructors register clear, select-all, select and
 * cancel actions. Both then preselect any parts whose ids arrive in the report parameter options.
 * The first constructor can also load a given set of yards; the second fixes the parent-only
 * filter and can show a copy disclaimer. The base search class reaches this class through the
 * ShowAll, TriggerSearch and ShowAllParent overrides, and each of these fills InventoryList from a
 * back office service call run through AsyncWorker. The search and show-all paths carry already
 * selected items over into the rebuilt list, and they skip returned items whose Id is already
 * listed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// ViewModel for the lookup multi select operations
    /// </summary>
    public class InventoryLookupMultiSelectViewModel : SearchViewModel, IViewModelExtended
    {
        /// <summary>
        /// Set only by the second constructor. When true, CopyDisclaimer returns the localized
        /// disclaimer text instead of an empty string.
        /// </summary>
        private bool _isMultiCopy;
        /// <summary>
        /// Loaded once per instance from the "ParentCommodity" resource. It becomes the ParentImage
        /// of parent items returned by search, show-all and preselection loading, but not by
        /// ShowAllParentMethod.
        /// </summary>
        public Brush ParentImageBrush;

        /// <summary>
        /// basic constructor
        /// </summary>
        /// <param name="yards">yards that should be loaded and selected</param>
        /// <param name="availableOptions">parameters that should be sent to a report</param>
        public InventoryLookupMultiSelectViewModel(List<Guid> yards = null, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
            : base(AutoCompleteType.Inventory, yards != null)
        {
            AvailableOptions = availableOptions;
            ParentImageBrush = GetBrushFromResource("ParentCommodity");

            // A non-null list is what turns yard loading on, and the same test is passed to the
            // base constructor. An empty list still counts as non-null, and LoadAllYards then
            // falls back to the current yard.
            if (yards != null)
            {
                LoadAllYards(yards);
            }

            //Populate Actions
            Actions.Add(new ViewAction(TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.ClearButton).Text, false, (a, o) => { ClearSelectedInventory(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Undo"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.SelectAllButton).Text, false, (a, o) => { SelectAllInventory(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll"));
            // Select sets Success before closing, while Cancel goes through the base Cancel. A
            // caller can therefore tell the two apart by reading Success after the view closes.
            Actions.Add(new ViewAction(TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.SelectButtonText).Text,true, (a, o) => { SelectItems(); }));
            Actions.Add(new ViewAction(TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.CancelText).Text, false, (a, o) => { this.Cancel(); }));

            // Preselect items already saved for this report parameter
            LoadSelectedInventories();
        }

        /// <summary>
        /// basic constructor
        /// </summary>
        /// <param name="parentOnly">only allow parent parts to be selected</param>
        /// <param name="availableOptions">parameters that should be sent to a report</param>
        /// <param name="multiCopy">used if you want to provide the option to copy to all items listed</param>
        public InventoryLookupMultiSelectViewModel(bool parentOnly, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null, bool multiCopy = false)
            : base(AutoCompleteType.Inventory, false)
        {
            AvailableOptions = availableOptions;
            // This is the only place _isMultiCopy is assigned, so an instance built with the first
            // constructor never shows the copy disclaimer.
            _isMultiCopy = multiCopy;
            ParentImageBrush = GetBrushFromResource("ParentCommodity");

            //Populate Actions
            Actions.Add(new ViewAction(TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.ClearButton).Text, false, (a, o) => { ClearSelectedInventory(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Undo"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.SelectAllButton).Text, false, (a, o) => { SelectAllInventory(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.SelectButtonText).Text, true, (a, o) => { SelectItems(); }));
            Actions.Add(new ViewAction(TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.CancelText).Text, false, (a, o) => { this.Cancel(); }));

            // ReSharper disable UseObjectOrCollectionInitializer

            IsParentChecked = parentOnly;

            // The parent filter is fixed by the parentOnly argument, so the checkbox is hidden.
            // IsParentChecked keeps the value set above, and that value feeds the ParentOnly and
            // ParentsOnly flags of the search and show-all requests.
            ShowParentCheckbox = Visibility.Hidden;

            IsParentOnly = parentOnly;

            // ReSharper restore UseObjectOrCollectionInitializer

            // Preselect items already saved for this report parameter
            LoadSelectedInventories();
        }

        //Properties
        #region Properties

        public string ViewTitle
        {
            get
            {
                // The title is looked up in TextOptions on every read. First throws if no entry
                // carries the PartSearch binding code.
                return TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.PartSearch).Text;
            }
        }

        public string CopyDisclaimer
        {
            get
            {
                // For example, with multiCopy left false the bound text is "", so nothing is
                // shown. Only a multi-copy instance looks up the disclaimer text.
                return !_isMultiCopy ? "" : TextOptions.TextList.First(T => T.BindingCodeEnum == TextBindingName.MultiInventoryCopyDisclaimer).Text;
            }
        }

        //Action Command
        public ViewAction SelectCommand { get; set; }

        //Inventory ObservableCollection
        public ObservableCollection<InventoryListDataViewModel> InventoryList
        {
            get { return _inventoryList; }
            set { _inventoryList = value; }
        }
        /// <summary>
        /// The loaders clear and refill this one instance rather than replacing it. A view bound to
        /// it therefore sees each change through the collection's own notifications, even though
        /// the setter raises none.
        /// </summary>
        private ObservableCollection<InventoryListDataViewModel> _inventoryList = new ObservableCollection<InventoryListDataViewModel>();

        //Show Parent Checkbox On/Off
        public Visibility ShowParentCheckbox
        {
            get { return _showParentCheckbox; }
            set
            {
                _showParentCheckbox = value;
                // The change is raised so the view can show or hide the parent checkbox after
                // construction.
                NotifyChanged("ShowParentCheckbox");
            }
        }
        private Visibility _showParentCheckbox;

        //Is Parent Checkbox Checked?
        public bool IsParentChecked
        {
            get { return _isParentChecked; }
            set
            {
                _isParentChecked = value;
                // The value is read when a request is built, so a change here takes effect on the
                // next search or show-all, not on results already listed.
                NotifyChanged("IsParentChecked");
            }
        }
        private bool _isParentChecked;

        //Selected Inventory ObservableCollection
        public ObservableCollection<InventoryListDataViewModel> SelectedInventory
        {
            get { return _selectedInventory; }
            set { _selectedInventory = value; }
        }
        /// <summary>
        /// Holds the user's picks. Select-all, preselection and the carry-over step of search and
        /// show-all add to it, and the clear action empties it.
        /// </summary>
        private ObservableCollection<InventoryListDataViewModel> _selectedInventory = new ObservableCollection<InventoryListDataViewModel>();

        //Is Parent Only, used for check for possibility of exploding the parent part on the search page
        public bool IsParentOnly { get; set; }

        //This holds any parameters default values
        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        /// <summary>
        /// determines if the dialog was closed via Ok selection
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// determines if the dialog was closed via Cancel
        /// </summary>
        public bool IsCancel { get; set; }
        /// <summary>
        /// Autocomplete suggested suggestion
        /// </summary>
        public AutoCompleteSuggestionItem SuggestionPicked
        {
            get
            {
                // Each read returns a fresh empty item. The binding therefore never gets back the
                // previous pick, and the same suggestion can be chosen again.
                return new AutoCompleteSuggestionItem();
            }
            set
            {
                // A null pick, or one with a null or empty SuggestedPart, leaves SearchString
                // untouched.
                if (value != null && !String.IsNullOrEmpty(value.SuggestedPart))
                {
                    // The suggestion is appended rather than replacing the text. For example,
                    // "ENG" plus a suggested part of "INE" gives "ENGINE".
                    SearchString += value.SuggestedPart;
                    // The empty property name is the WPF binding convention for "every property
                    // changed", so all bindings on this model refresh.
                    NotifyChanged("");
                }
            }
        }
        /// <summary>
        /// collection of suggestions that can be made in autocomplete
        /// </summary>
        public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
        {
            get { return _autoCompleteSuggestions; }
            set { _autoCompleteSuggestions = value; }
        }
        private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();

        
        #endregion

        //Service Calls
        #region Service Calls

        //Service call to search for inventory
        private static SearchInventoryResponse SearchInventory(SearchInventoryRequest request)
        {
            // The as-cast with a fallback to PopulateNullResponse means a null or wrongly typed
            // result still produces a response object. Callers then branch on its Success flag.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchInventory(request)) as SearchInventoryResponse ?? ServiceHelper.PopulateNullResponse<SearchInventoryResponse>();
            return response;
        }

        //Triggers search if the search string is not blank
        private void TriggerSearchMethod()
        {
            // Whitespace-only text such as "   " trims to "" and returns before either collection
            // is touched, so no service call is made.
            if (string.IsNullOrEmpty(SearchString.Trim())) return;

            // Each selected item is mapped into a new instance, because InventoryList is about to
            // be cleared and rebuilt.
            var reselection = new List<InventoryListDataViewModel>();

            foreach (var inventory in SelectedInventory)
            {
                var newInv = new InventoryListDataViewModel();
                Mapper.Map(inventory, newInv);
                reselection.Add(newInv);
            }

            // The list is emptied first so that results from an earlier search or show-all do not
            // mix with the new ones.
            InventoryList.Clear();

            foreach (var invent in reselection)
            {
                InventoryList.Add(invent);
                // The copies go into both collections, so the carried-over items stay visible and
                // selected while the search runs.
                SelectedInventory.Add(invent);
            }

            // The request combines the search text, the ids of every selected yard and the parent
            // checkbox. With no yard selected, the Yards list is sent empty.
            AsyncWorker.Execute(() => SearchInventory(new SearchInventoryRequest
            {
                SearchText = SearchString,
                Yards = SelectedYardCollection.Select(y => y.Id).ToList(),
                ParentOnly = IsParentChecked
            }), (response) =>
            {
                // Only a successful response adds items. On failure the list keeps just the
                // carried-over selections, and the failure text is shown.
                if (response.Success)
                {
                    foreach (var m in response.InventoryList)
                    {
                        var objModel = new InventoryListDataViewModel();

                        // ReSharper disable once UseObjectOrCollectionInitializer
                        if (Mapper.Map(m, objModel))
                        {
                            // Both colors arrive as strings and go through BrushConverter, which
                            // accepts forms such as "#FF0000" or a named color. Each is then cast
                            // to SolidColorBrush.
                            objModel.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(m.ForegroundColor);
                            objModel.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(m.BackgroundColor);

                            if (m.IsParentItem)
                            {
                                objModel.ParentImage = ParentImageBrush;
                            }

                            // A result whose Id matches an item already listed, such as a
                            // carried-over selection, is skipped. This keeps one entry per Id.
                            if (InventoryList.FirstOrDefault(i => i.Id == objModel.Id) == null)
                            {
                                InventoryList.Add(objModel);
                            }
                        }
                    }

                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
                }
            }, this);
        }

        //Service call to get a list of all available yards for this user
        private static GetYardListResponse GetYardList(GetYardListRequest request)
        {
            // This follows the same fallback pattern as SearchInventory, so the callback can rely
            // on Success and FailureInformation.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardList(request)) as GetYardListResponse ?? ServiceHelper.PopulateNullResponse<GetYardListResponse>();
            return response;
        }

        //Loads all available yards for this user by service call
        public void LoadAllYards(List<Guid> yardids)
        {
            // An empty id list gets the current yard id from YardOptions added to it. This changes
            // the list the caller passed in.
            if (!yardids.Any()) yardids.Add(YardOptions.YardId);
            AsyncWorker.Execute(() => GetYardList(new GetYardListRequest()), (response) =>
            {
                if (response.Success)
                {
                    // Only yards that are in the id list and not disabled are kept. A requested
                    // yard that is disabled, or that the service does not return, is silently left
                    // out.
                    foreach (var y in response.Yards.Where(y => !y.IsDisabled && yardids.Any(yardvariable => y.Id == yardvariable)))
                    {
                        var yardModel = new YardListDataViewModel();

                        // ReSharper disable once UseObjectOrCollectionInitializer
                        Mapper.Map(y, yardModel);

                        YardCollection.Add(yardModel);
                        // Every loaded yard is both offered and selected. The search and show-all
                        // requests then send all of them until the user changes the selection.
                        SelectedYardCollection.Add(yardModel);
                    }

                    // YardCollection is announced by name after the loop rather than per yard.
                    NotifyChanged("YardCollection");
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
                }
            }, this);
        }

        //Gets all related parts
        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryList(request)) as GetInventoryListResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();
            return response;
        }

        //Displays all parts
        private void ShowAllMethod()
        {

            // This is the same carry-over as in TriggerSearchMethod: selected items are copied so
            // they survive the list being cleared.
            var reselection = new List<InventoryListDataViewModel>();

            foreach (var inventory in SelectedInventory)
            {
                var newInv = new InventoryListDataViewModel();
                Mapper.Map(inventory, newInv);
                reselection.Add(newInv);
            }

            InventoryList.Clear();

            foreach (var invent in reselection)
            {
                InventoryList.Add(invent);
                SelectedInventory.Add(invent);
            }

            // No search text is sent. The service filters only by the selected yards and the
            // parent checkbox, and this runs even when SearchString is blank.
            AsyncWorker.Execute(() => GetInventoryList(new GetInventoryListRequest
            {
                Yards = SelectedYardCollection.Select(y => y.Id).ToList(),
                ParentsOnly = IsParentChecked
            }), (response) =>
            {
                if (response.Success)
                {
                    foreach (var m in response.InventoryItems)
                    {
                        var objModel = new InventoryListDataViewModel();

                        // ReSharper disable once UseObjectOrCollectionInitializer
                        if (Mapper.Map(m, objModel))
                        {
                            objModel.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(m.ForegroundColor);
                            objModel.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(m.BackgroundColor);

                            if (m.IsParentItem)
                            {
                                objModel.ParentImage = ParentImageBrush;
                            }

                            // As in the search path, an item whose Id is already listed is
                            // skipped, so carried-over selections are not duplicated.
                            if (InventoryList.FirstOrDefault(i => i.Id == objModel.Id) == null)
                            {
                                InventoryList.Add(objModel);
                            }
                        }
                    }

                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
                }
            }, this);
        }

        #endregion

        //Methods
        #region Methods

        //Method to select an item or items. Results in closing of the viewmodel.
        private void SelectItems()
        {
            // Success is set before closing, so code reacting to the close already sees it as
            // true.
            Success = true;
            Controller.CloseViewForModel(this);
        }

        //Clears All Selected Items
        private void ClearSelectedInventory()
        {
            // Only the selection is emptied. InventoryList keeps every loaded item so the user can
            // pick again.
            SelectedInventory.Clear();
        }

        //Selects All Available Items
        private void SelectAllInventory()
        {
            // Every item currently in InventoryList is added, including items already in
            // SelectedInventory; nothing here checks for existing entries.
            foreach (var inventory in InventoryList)
            {
                SelectedInventory.Add(inventory);
            }
        }

        //Shows just the parent parts
        private void ShowAllParentMethod()
        {
            // Unlike the search and show-all paths, the selection is not carried over into the
            // cleared list. SearchString is also blanked.
            InventoryList.Clear();
            SearchString = "";

            // Only the ParentsOnly flag is sent, with no yards and no checkbox value.
            AsyncWorker.Execute(() => GetInventoryList(new GetInventoryListRequest
            {
                ParentsOnly = true
            }), (response) =>
            {
                if (response.Success)
                {
                    foreach (var m in response.InventoryItems)
                    {
                        var objModel = new InventoryListDataViewModel();

                        // ReSharper disable once UseObjectOrCollectionInitializer
                        if (Mapper.Map(m, objModel))
                        {
                            // Yard is overwritten with the item's PrintDescription, which only
                            // this path does.
                            objModel.Yard = m.PrintDescription;

                            objModel.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(m.ForegroundColor);
                            objModel.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(m.BackgroundColor);

                            if (m.IsParentItem)
                            {
                                // Parent items here get the favorite icon resource instead of
                                // ParentImageBrush.
                                objModel.ParentImage = GetBrushFromResource("CODE.Framework-Icon-Favorite");
                            }

                            // No Id check is made before adding; the list was cleared at the start
                            // of this method.
                            InventoryList.Add(objModel);
                        }
                    }

                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
                }
            }, this);


        }

        private static GetInventoryListByIdsResponse GetInventoryListByIds(GetInventoryListByIdsRequest request)
        {
            // This follows the same fallback pattern as the other service calls, returning a
            // response object whose Success flag decides the branch.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryListByIds(request)) as GetInventoryListByIdsResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryListByIdsResponse>();
            return response;
        }

        //Pre-selects any valid inventory that we pass to this view to be selected
        private void LoadSelectedInventories()
        {
            // With no options, or an empty set, no service call is made and nothing is
            // preselected.
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                // The GuidValue of every option is sent as an inventory id, and the service
                // returns the matching items.
                AsyncWorker.Execute(() => GetInventoryListByIds(new GetInventoryListByIdsRequest
                {
                    InventoryIds = AvailableOptions.Select(ao => ao.GuidValue).ToList()
                }), (response) =>
                {
                    if (response.Success)
                    {
                        // SelectInventoriesFromAvailableOptions runs after each returned item
                        // rather than once after the loop, so the selection grows as items arrive.
                        // Its already-selected check stops the repeated passes from adding an item
                        // twice.
                        foreach (var m in response.InventoriesInformation)
                        {
                            var objModel = new InventoryListDataViewModel();

                            // ReSharper disable once UseObjectOrCollectionInitializer
                            if (Mapper.Map(m, objModel))
                            {
                                objModel.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(m.ForegroundColor);
                                objModel.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(m.BackgroundColor);

                                if (m.IsParentItem)
                                {
                                    objModel.ParentImage = ParentImageBrush;
                                }

                                // An item that is already in the list is not added again. It can
                                // still be selected, because selection looks it up by Id.
                                if (InventoryList.FirstOrDefault(c => c.Id == objModel.Id) == null)
                                {
                                    InventoryList.Add(objModel);
                                }
                            }

                            //After we load all of the inventory, we need to select any that have been passed.
                            SelectInventoriesFromAvailableOptions();

                        }

                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation, "");
                    }
                }, this);
            }
        }

        private void SelectInventoriesFromAvailableOptions()
        {
            // This is re-checked here because the method reads AvailableOptions directly rather
            // than receiving the ids.
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    // An option is selected only when an item with the same Id is present in
                    // InventoryList. For example, an id the service did not return is ignored.
                    var shouldBeSelected = InventoryList.Any(c => c.Id == availableOption.GuidValue);
                    var alreadySelected = SelectedInventory.Any(c => c.Id == availableOption.GuidValue);

                    if (shouldBeSelected && !alreadySelected)
                    {
                        // The instance already in InventoryList is added, rather than a copy, so
                        // the selection refers to the item that is displayed.
                        SelectedInventory.Add(InventoryList.FirstOrDefault(c => c.Id == availableOption.GuidValue));
                    }
                }
            }
        }

        //Overridden Show All
        internal override void ShowAll()
        {
            // The base class calls this to list every part for the selected yards.
            ShowAllMethod();
        }

        //Overridden trigger search
        internal override void TriggerSearch()
        {
            // The base class calls this to run a text search.
            TriggerSearchMethod();
        }

        //Overridden show all parent
        internal override void ShowAllParent()
        {
            // The base class calls this to list only parent parts.
            ShowAllParentMethod();
        }
        #endregion
    }
}
