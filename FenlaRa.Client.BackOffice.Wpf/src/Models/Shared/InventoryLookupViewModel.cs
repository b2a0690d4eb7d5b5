/*
 * Backs an inventory lookup window: it fetches or searches inventory through service calls run on
 * AsyncWorker and rebuilds InventoryItems from each successful response. ShowAll and TriggerSearch
 * pick a path by YardId. With no yard, the plain list or text search is used. With a yard and
 * ParentOnly set, the results first go through a second service call that narrows them to items
 * assigned to that yard. Every successful path ends in SetInventoryData, and every failed response
 * is shown with MessageBoxHelper.ShowError. The Select command only closes the view, so the caller
 * reads SelectedInventoryItem afterwards.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Media;
    using System.Collections.Generic;
    using System.Linq;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using Service.Contracts.BackOffice;
    using Service.Contracts.BackOffice.RequestAndResponse;
    using Classes;
    using Classes.Helpers;
    using Client.Helpers.Extensions;

    /// <summary>
    /// Model for Inventory lookup window
    /// </summary>
    public class InventoryLookupViewModel : SearchViewModel
    {
        #region Properties

        private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions =
            new ObservableCollection<AutoCompleteSuggestionItem>();

        private ObservableCollection<InventoryListDataViewModel> _inventoryItems =
            new ObservableCollection<InventoryListDataViewModel>();

        private bool _excludeInactive;
        /// <summary>
        /// Set only by the parameterized constructor and applied only in ShowAllByYard; the search
        /// paths and the other list paths do not drop this id.
        /// </summary>
        private readonly System.Guid? _excludeInventoryId;
        /// <summary>
        /// Public field shared by every parent row built in SetInventoryData; rows that are not
        /// parents get null instead.
        /// </summary>
        public Brush ParentImageBrush;

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public InventoryLookupViewModel()
            : base(AutoCompleteType.Inventory, true)
        {
            // Resolved once per instance, so all parent rows reuse this one brush.
            ParentImageBrush = GetBrushFromResource("ParentCommodity");
            // The default constructor leaves YardId as Guid.Empty and _excludeInactive false, so
            // unless YardId is set later, ShowAll and TriggerSearch take the unfiltered paths.
            ParentOnly = false;

            // Selection itself arrives through SelectedInventoryItem, bound from the view; the
            // command only ends the lookup.
            SelectCommand = new ViewAction("Select", false, (a, o) =>
                {
                    ItemSelected();
                });

            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        /// <summary>
        /// Alternate Constructor passing name parameters
        /// </summary>
        /// <param name="parentOnly"></param>
        /// <param name="yardId">The yard id.</param>
        /// <param name="excludeId">The exclude identifier.</param>
        /// <param name="excludeInactive">Exclude inactive inventory items</param>
        public InventoryLookupViewModel(bool parentOnly, Guid yardId, Guid? excludeId = null, bool excludeInactive = false)
            : base(AutoCompleteType.Inventory, true)
        {
            // Checked per row in SetInventoryData, so disabled items are skipped on every list and
            // search path.
            _excludeInactive = excludeInactive;
            ParentImageBrush = GetBrushFromResource("ParentCommodity");
            
            ParentOnly = parentOnly;            
            _excludeInventoryId = excludeId;
            // A non-empty value here sends ShowAll and TriggerSearch down the yard-filtered
            // branches.
            YardId = yardId;
            
            SelectCommand = new ViewAction("Select", false, (a, o) => { ItemSelected(); });

            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        /// <summary>
        /// Autocomplete suggestions
        /// </summary>
        public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
        {
            get { return _autoCompleteSuggestions; }
            set { _autoCompleteSuggestions = value; }
        }

        /// <summary>
        /// Inventory Items Collection
        /// </summary>
        public ObservableCollection<InventoryListDataViewModel> InventoryItems
        {
            get { return _inventoryItems; }
            set { _inventoryItems = value; }
        }        

        /// <summary>
        /// Indicates to load only parent items.
        /// </summary>
        /// <value><c>true</c> if [parent only]; otherwise, <c>false</c>.</value>
        public bool ParentOnly { get; set; }

        /// <summary>
        /// Select Command
        /// </summary>
        public ViewAction SelectCommand { get; set; }

        /// <summary>
        /// Selected inventory item passed from view.
        /// </summary>
        public InventoryListDataViewModel SelectedInventoryItem { get; set; }

        /// <summary>
        /// Appends the picked suggestion to the search string
        /// </summary>
        public AutoCompleteSuggestionItem SuggestionPicked
        {
            // Returns a fresh empty item on every read, so a bound picker never shows the last
            // pick and the same suggestion can be picked again.
            get { return new AutoCompleteSuggestionItem(); }
            set
            {
                // Null items and empty suggested parts are ignored. Otherwise the part is
                // appended, not substituted: SearchString "COP" plus SuggestedPart "PER" gives
                // "COPPER".
                if (value != null && !string.IsNullOrEmpty(value.SuggestedPart))
                {
                    SearchString += value.SuggestedPart;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Yard Id (active yard)
        /// </summary>
        public Guid YardId { get; set; }

        /// <summary>
        /// Yard List
        /// </summary>
        public List<YardListInformation> YardList { get; set; } 

        #region method overrides

        /// <summary>
        /// Shows all active inventory items
        /// </summary>
        internal override void ShowAll()
        {
            // With a yard set, ShowAllYardFilter decides between the two-call parent path and the
            // by-yard list.
            if (YardId != Guid.Empty)
            {
                ShowAllYardFilter();
                return;
            }
            //default show all. (no yard id filter).
            ShowAllMethod();
        }

        /// <summary>
        /// Shows the parents only.
        /// </summary>
        internal override void ShowAllParent() {}

        /// <summary>
        /// Performs the actual search
        /// </summary>
        internal override void TriggerSearch()
        {
            // Same yard test as ShowAll, so a set YardId scopes both listing and searching.
            if (YardId != Guid.Empty)
            {
                TriggerSearchFilterYard();
                return;
            }
            TriggerSearchMethod();
        }

        #endregion

        #region Service Calls

        /// <summary>
        /// Gets the filtered assigned inventory items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetFilteredAssignedInventoryItemsResponse.</returns>
        private static GetFilteredAssignedInventoryItemsResponse GetFilteredAssignedInventoryItems(
            GetFilteredAssignedInventoryItemsRequest request)
        {
            // The as cast yields null when the call returns nothing of this type. The ?? then
            // substitutes the response from PopulateNullResponse, whose Success and
            // FailureInformation the callbacks read.
            var response =
                 new ServiceHelper().Call(service => service.GetFilteredAssignedInventoryItems(request)) as
                     GetFilteredAssignedInventoryItemsResponse ??
                         ServiceHelper.PopulateNullResponse<GetFilteredAssignedInventoryItemsResponse>();

            return response;
        }

        /// <summary>
        /// Gets the inventory list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetInventoryListResponse.</returns>
        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            // Same null fallback as above. Callers vary ParentsOnly, ActiveOnly and Yards on the
            // request.
            var response =
                new ServiceHelper().Call(service => service.GetInventoryList(request)) as
                    GetInventoryListResponse ??
                        ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();

            return response;
        }

        /// <summary>
        /// Searches the inventory.
        /// </summary>
        /// <param name="request">The filter request.</param>
        /// <returns>SearchInventoryResponse.</returns>
        private static SearchInventoryResponse SearchInventory(SearchInventoryRequest request)
        {
            // Same null fallback. Yard scoping depends on whether the caller fills Yards.
            var response =
                new ServiceHelper().Call(service => service.SearchInventory(request)) as
                    SearchInventoryResponse ??
                        ServiceHelper.PopulateNullResponse<SearchInventoryResponse>();

            return response;
        }

        #endregion

        #region Local Methods

        /// <summary>
        /// Filters the assigned parents.
        /// </summary>
        /// <param name="inventoryList">The inventory list.</param>
        private void FilterAssignedParents(List<InventoryListInformation> inventoryList)
        {
            // The service receives the whole candidate list plus the active YardId and returns the
            // subset to show. This is the second call in both ParentOnly yard paths.
            AsyncWorker.Execute(() => GetFilteredAssignedInventoryItems(new GetFilteredAssignedInventoryItemsRequest
            {
                InventoryListRequest = inventoryList,
                YardId = YardId
            }), response =>
            {
                if (response.Success)
                {
                    SetInventoryData(response.InventoryItems);
                    return;
                }

                // On failure the collection is left as the caller cleared it, so the grid shows
                // empty.
                MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Picking and close window
        /// </summary>
        private void ItemSelected()
        {
            // Only closes the view; SelectedInventoryItem keeps whatever the view last bound.
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Shows all for filter by yard.
        /// </summary>
        private void ShowAllByYard()
        {
            // A non-empty YardList wins over YardId. Two listed yards send both ids; a null or
            // empty list sends just [YardId].
            var yards = (YardList != null && YardList.Any()) ?
                YardList.Select(yds => yds.Id).ToList() : new List<Guid> { YardId };

            // Cleared before the request starts, so old rows are gone while the call runs.
            InventoryItems.Clear();

            AsyncWorker.Execute(() => GetInventoryList(new GetInventoryListRequest
                {
                    ParentsOnly = ParentOnly,
                    Yards = yards,
                    ActiveOnly = true
                }), response =>
                {
                    if (response.Success)
                    {
                        // A null exclusion keeps every row; otherwise only the row whose Id equals
                        // _excludeInventoryId is dropped.
                        SetInventoryData(response.InventoryItems.Where(itm => _excludeInventoryId == null || itm.Id != _excludeInventoryId));
                        return;
                    }

                    MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);

        }

        /// <summary>
        /// Shows all filter yard and parent.
        /// </summary>
        private void ShowAllFilterYardAndParent()
        {
            // The request below carries no Yards, so it fetches active items across all yards.
            // FilterAssignedParents then narrows them to YardId in a second call.
            InventoryItems.Clear();

            //obtain all parent inventory assigned to yard
            AsyncWorker.Execute(() => GetInventoryList(new GetInventoryListRequest
            {
                ActiveOnly = true,
                ParentsOnly = ParentOnly
            }), response =>
            {
                if (response.Success)
                {
                    // The list is handed on rather than shown, so nothing appears until the second
                    // call succeeds.
                    FilterAssignedParents(response.InventoryItems);
                    return;
                }

                MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Shows all method.
        /// </summary>
        private void ShowAllMethod()
        {
            // Active items only, with no yard or exclusion filtering. Disabled rows can still be
            // dropped by _excludeInactive.
            AsyncWorker.Execute(
                () => GetInventoryList(new GetInventoryListRequest { ActiveOnly = true, ParentsOnly = ParentOnly}),
                response =>
                {
                    if (response.Success)
                    {
                        SetInventoryData(response.InventoryItems);
                        return;
                    }

                    MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        /// <summary>
        /// Shows all yard filter.
        /// </summary>
        private void ShowAllYardFilter()
        {
            // Parent-only lookups need the assignment filter; other lookups can ask the list
            // service by yard directly.
            if (ParentOnly)
            {
                ShowAllFilterYardAndParent();
                return;
            }

            ShowAllByYard();
        }

        /// <summary>
        /// Triggers the search filter yard.
        /// </summary>
        private void TriggerSearchFilterYard()
        {
            // An empty or whitespace-only search returns without a call, leaving the current rows
            // in place.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            // Scoped to the single YardId; YardList is not used for searching.
            AsyncWorker.Execute(
                   () => SearchInventory(new SearchInventoryRequest
                   {
                       SearchText = SearchString,
                       ParentOnly = ParentOnly,
                       Yards = new List<Guid> { YardId }
                   }),
                   response =>
                   {
                       if (response.Success)
                       {
                           // Cleared before branching, so in the ParentOnly case the list stays
                           // empty until the follow-up call answers.
                           InventoryItems.SafeClear();

                           if (ParentOnly)
                           {
                               FilterAssignedParents(response.InventoryList);
                               return;
                           }

                           // Keeps only rows whose YardId matches the active yard. This branch
                           // runs only when YardId is non-empty, so rows from other yards are
                           // dropped.
                           SetInventoryData(
                               response.InventoryList.Where(inv => YardId == Guid.Empty || inv.YardId == YardId));
                           return;
                       }

                       MessageBoxHelper.ShowError(response.FailureInformation);
                   }, this);

        }

        /// <summary>
        /// Triggers the search method.
        /// </summary>
        private void TriggerSearchMethod()
        {
            // Same blank-search guard as the yard variant.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            // No Yards on the request, so matches from every yard are returned.
            AsyncWorker.Execute(
                () => SearchInventory(new SearchInventoryRequest {SearchText = SearchString, ParentOnly = ParentOnly}),
                response =>
                {
                    if (response.Success)
                    {
                        SetInventoryData(response.InventoryList);
                        return;
                    }

                    MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        /// <summary>
        /// Sets the inventory data.
        /// </summary>
        /// <param name="inventoryList">The inventory list.</param>
        private void SetInventoryData(IEnumerable<InventoryListInformation> inventoryList)
        {
            // Each call replaces the previous results rather than appending to them.
            InventoryItems.SafeClear();

            foreach (var item in inventoryList)
            {
                // Disabled items are skipped only when the parameterized constructor asked for it;
                // otherwise they are listed like any other.
                if(_excludeInactive && item.IsDisabled)
                    continue;

                var inventoryItemView = new InventoryListDataViewModel();

                // Mapping runs first because IsParentItem, read below, comes from the service
                // item.
                Mapper.Map(item, inventoryItemView);
                // The color strings must be ones BrushConverter accepts, such as "#FF336699" or
                // "Red".
                inventoryItemView.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(item.ForegroundColor);
                inventoryItemView.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(item.BackgroundColor);
                // Parent rows get the shared brush loaded in the constructor; all other rows get
                // null so no image is shown.
                inventoryItemView.ParentImage = inventoryItemView.IsParentItem ? ParentImageBrush : null;

                InventoryItems.Add(inventoryItemView);
            }
        }

        #endregion        
    }
}
