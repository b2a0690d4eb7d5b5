/*
 * Lets the user find and pick a commodity, optionally limited to a chosen set of yards, and keeps
 * the pick in SelectedCommodity after its view closes. The base class dispatches to the ShowAll
 * and TriggerSearch overrides. These copy SelectedYardCollection into a request yard list, clear
 * Commodities, call the back-office service through AsyncWorker and fill Commodities in the
 * completion callback, colouring each row from server-supplied colour strings. The yard-aware
 * constructor first fetches the user's permitted yards and seeds both yard collections with the
 * one matching YardId. The filter-yard variants chain a second service call that narrows the
 * results before any rows are added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using YardListInformation = FenlaRa.Service.Contracts.BackOffice.YardListInformation;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    /// <summary>
    /// Data/UI model for view: CommodityLookup
    /// </summary>
    public class CommodityLookupViewModel : SearchViewModel, IViewModelExtended
    {
        /// <summary>
        /// Passes false to the base and loads no yards, so the yard collections stay as the base
        /// creates them. Each action caption is looked up in TextOptions.TextList by binding code,
        /// and First throws InvalidOperationException if no entry has that code.
        /// </summary>
        public CommodityLookupViewModel()
          : base(AutoCompleteType.Commodities, false)
        {
            ParentImageBrush = GetBrushFromResource("ParentCommodity");
            ParentOnly = false;
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterClearButton).Text, false, (a, o) =>
                {
                    ClearSelection();
                }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnSelect).Text, false, (a, o) =>
            {
                Select();
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnCancel).Text, false, (a, o) => this.Cancel(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        /// <summary>
        /// The yard lookup is started first and runs asynchronously, so the yard collections fill
        /// only when the permission response arrives, after the constructor has returned.
        /// </summary>
        public CommodityLookupViewModel(bool parentOnly,Guid yardId,bool disableYardLookup=false)
          : base(AutoCompleteType.Commodities,true)
        {
            YardId = yardId;
            LoadYardList();
            // For example, passing disableYardLookup as true collapses the yard picker, while the
            // request yard list is still built from whatever SelectedYardCollection holds.
            MultiYardVisibility = disableYardLookup ? Visibility.Collapsed : Visibility.Visible;
            SelectAllYardsCommand = new ViewAction("Select All Yards", false, (a, o) =>
            {
                SelectAllYards();
            });
            ClearAllYardsCommand = new ViewAction("Clear All Yards", false, (a, o) =>
            {
                ClearAllYards();
            });
            // Parent rows in this model show the favourite icon, whereas the parameterless
            // constructor uses the "ParentCommodity" resource.
            ParentImageBrush = GetBrushFromResource("CODE.Framework-Icon-Favorite");
            ParentOnly = parentOnly;
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterClearButton).Text, false, (a, o) =>
            {
                ClearSelection();
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnSelect).Text, false, (a, o) =>
            {
                Select();
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnCancel).Text, false, (a, o) => this.Cancel(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }
        public bool IsCancel { get; set; }
        public bool ParentOnly { get; set; }
        public ViewAction SelectCommand { get; set; }
        public Guid YardId { get; set; }

        /// <summary>
        /// Each search or show-all clears this list before its service call, and the callbacks
        /// append the mapped rows in response order.
        /// </summary>
        private ObservableCollection<CommodityListDataViewModel> _commodities = new ObservableCollection<CommodityListDataViewModel>();
        public ObservableCollection<CommodityListDataViewModel> Commodities
        {
            get { return _commodities; }
            set { _commodities = value; }
        }
        /// <summary>
        /// Applied to parent rows by the search and filter paths; ShowAllMethod loads the favourite
        /// icon itself instead of reading this field.
        /// </summary>
        public Brush ParentImageBrush;
        public CommodityListDataViewModel SelectedCommodity { get; set; }
        /// <summary>
        /// The getter returns a fresh empty item on every read, so a binding never shows the
        /// previous pick. The setter only appends a non-empty suggested part to the search text, so
        /// "cop" plus the part "per" gives "copper", and then it raises a change notification.
        /// </summary>
        public AutoCompleteSuggestionItem SuggestionPicked
        {
            get { return new AutoCompleteSuggestionItem(); }
            set
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.SuggestedPart))
                    {
                        SearchString += value.SuggestedPart;
                        NotifyChanged("");
                    }
                }
            }
        }
        /// <summary>
        /// Getting All Yard Pemissions
        /// </summary>
        private void LoadYardList()
        {
            // Loading data from the server as a background task
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()), response =>
            {
                // Duplicate yard entries are collapsed by Id, keeping the first of each group.
                // Only the yard equal to YardId is then added, to both the full and the selected
                // collection. With yards A, A and B and YardId A, exactly one A is added; if
                // YardId is absent from the response, both collections stay empty.
                if (response.Success)
                {
                    var updatedYardResult = from y in response.Yards
                                            group y by y.Id into g
                                            select g.First();

                    foreach (var yard in updatedYardResult.Where(yd => yd.Id == YardId))
                    {
                        var yardInformation = new YardListDataViewModel();
                        Mapper.Map(yard, yardInformation);
                        YardCollection.Add(yardInformation);
                        SelectedYardCollection.Add(yardInformation);
                    }
                    // Only YardCollection is announced here, even though SelectedYardCollection
                    // was also filled.
                    NotifyChanged("YardCollection");
                }
                else
                {
                    // A failed permission call adds no yards and shows the failure text to the
                    // user instead.
                    MessageBoxHelper.ShowError(response.FailureInformation, "", MessageBoxButtons.OK, null, 15, null, null, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }, this, ModelStatus.LoadingData);
        }
        /// <summary>
        /// The "as" cast yields null when the call returns nothing or a different type. That null
        /// is replaced by a populated response, so the callbacks can read Success without a null
        /// check. The other three service wrappers below follow the same pattern.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            return response;
        }
        private static SearchCommodityListResponse SearchCommodityList(SearchCommodityListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchCommodityList(request)) as SearchCommodityListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SearchCommodityListResponse>();
            return response;
        }
        /// <summary>
        /// The yard list is built before the empty-text check, so it is discarded whenever the
        /// search is skipped.
        /// </summary>
        private void TriggerSearchMethod()
        {
            var yardList = new List<YardListInformation>();
            foreach (var item in SelectedYardCollection)
            {
                var y = new YardListInformation();
                Mapper.Map(item, y);
                yardList.Add(y);
            }
            // Whitespace-only text counts as empty, so typing "  " returns early and leaves the
            // previous results on screen.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;
            // Cleared before the asynchronous call so that stale rows disappear while the new
            // search loads.
            Commodities.Clear();
            AsyncWorker.Execute(() => SearchCommodityList(new SearchCommodityListRequest
            {
                SearchText = SearchString,
                IsParentChecked = ParentOnly,
                YardList = yardList
            }), response =>
            {
                if (response.Success)
                {
                    foreach (var commodity in response.Commodities)
                    {
                        var c = new CommodityListDataViewModel();
                        // Only rows that Mapper reports as successfully mapped are added; the
                        // others are dropped silently.
                        if (Mapper.Map(commodity, c))
                        {
                            Commodities.Add(c);
                            // BrushConverter parses the server colour strings, such as a colour
                            // name or a "#RRGGBB" value, into brushes. A string it cannot parse
                            // throws inside the callback.
                            c.Foreground =
                                (SolidColorBrush) new BrushConverter().ConvertFromString(commodity.ForegroundColor);
                            // Rows flagged as parent items get the parent icon; the other rows
                            // keep whatever ParentImage mapping left them.
                            c.TileBackgroundBrush = (SolidColorBrush) new BrushConverter().ConvertFromString(commodity.BackgroundColor);                            if (commodity.IsParentItem)
                            {
                                c.ParentImage = ParentImageBrush;
                            }
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "", MessageBoxButtons.OK, null, 15, null, null, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }, this, ModelStatus.LoadingData);
        }
        private static GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityList(request)) as GetCommodityListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCommodityListResponse>();
            return response;
        }
        /// <summary>
        /// Unlike the search path, this has no text check and always requests the full list for the
        /// selected yards, sending ParentOnly as ShowParentItemsOnly.
        /// </summary>
        private void ShowAllMethod()
        {
            var yardList = new List<YardListInformation>();
            foreach (var item in SelectedYardCollection)
            {
                var y = new YardListInformation();
                Mapper.Map(item, y);
                yardList.Add(y);
            }
            Commodities.Clear();
            AsyncWorker.Execute(() => GetCommodityList(new GetCommodityListRequest()
            {
                ShowParentItemsOnly = this.ParentOnly,
                YardList = yardList
            }), response =>
            {
                if (response.Success)
                {
                    foreach (var card in response.CommodityList)
                    {
                        var c = new CommodityListDataViewModel();
                        if (Mapper.Map(card, c))
                        {
                            Commodities.Add(c);
                            c.Foreground =
                                (SolidColorBrush) new BrushConverter().ConvertFromString(card.ForegroundColor);
                            c.TileBackgroundBrush =
                                (SolidColorBrush) new BrushConverter().ConvertFromString(card.BackgroundColor);
                            if (card.IsParentItem)
                            {
                                // Loads the favourite icon on each parent row, so parent rows look
                                // the same in both constructors' show-all lists.
                                c.ParentImage = GetBrushFromResource("CODE.Framework-Icon-Favorite");
                            }
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "", MessageBoxButtons.OK, null, 15, null, null, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }, this, ModelStatus.LoadingData);

        }
        /// <summary>
        /// Trigger Search Method 
        /// </summary>
        private void TriggerSearchFilterYard()
        {
            // This check runs before anything else, so an empty search leaves both the yard list
            // and Commodities untouched.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;
            var yardList = new List<YardListInformation>();
            foreach (var item in SelectedYardCollection)
            {
                var y = new YardListInformation();
                Mapper.Map(item, y);
                yardList.Add(y);
            }
            Commodities.Clear();
            AsyncWorker.Execute(() => SearchCommodityList(new SearchCommodityListRequest
            {
                SearchText = SearchString,
                IsParentChecked = ParentOnly,
                YardList = yardList
            }), response =>
            {
                if (response.Success)
                {
                    // No rows are added here; they appear only when the second, filtering call
                    // completes, so Commodities stays empty between the two replies.
                    FilterAssignedParents(response.Commodities);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "", MessageBoxButtons.OK, null, 15, null, null, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }, this, ModelStatus.LoadingData);
        }
        /// <summary>
        /// Getting Commodities lists
        /// </summary>
        private void ShowAllFilterYard()
        {
            // Same request as ShowAllMethod, but the result goes through the assigned-parent
            // filter before it is displayed.
            var yardList = new List<YardListInformation>();
            foreach (var item in SelectedYardCollection)
            {
                var y = new YardListInformation();
                Mapper.Map(item, y);
                yardList.Add(y);
            }
            Commodities.Clear();
            AsyncWorker.Execute(() => GetCommodityList(new GetCommodityListRequest()
            {
                ShowParentItemsOnly = this.ParentOnly,
                YardList = yardList
            }), response =>
            {
                if (response.Success)
                {
                    FilterAssignedParents(response.CommodityList);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "", MessageBoxButtons.OK, null, 15, null, null, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }, this, ModelStatus.LoadingData);
        }
        private static GetFilteredAssignedCommoditesResponse GetFilteredAssignedCommodites(
            GetFilteredAssignedCommoditesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetFilteredAssignedCommodites(request)) as GetFilteredAssignedCommoditesResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetFilteredAssignedCommoditesResponse>();
            return response;
        }
        /// <summary>
        /// Sends the whole first-stage list together with YardId, and only the returned
        /// ParentCommodityList is shown. It relies on the caller having already cleared
        /// Commodities, because rows are appended.
        /// </summary>
        private void FilterAssignedParents(List<CommodityListInformation> commodityList)
        {
            AsyncWorker.Execute(() => GetFilteredAssignedCommodites(new GetFilteredAssignedCommoditesRequest
            {
                ParentCommodityList = commodityList,
                YardId = YardId               
            }), response =>
            {
                if (response.Success)
                {
                    foreach (var commodity in response.ParentCommodityList)
                    {
                        var c = new CommodityListDataViewModel();
                        if (Mapper.Map(commodity, c))
                        {
                            Commodities.Add(c);
                            c.Foreground =
                                (SolidColorBrush)new BrushConverter().ConvertFromString(commodity.ForegroundColor);
                            // Parent rows in the filtered results use the same ParentImageBrush as
                            // the plain search path.
                            c.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodity.BackgroundColor); if (commodity.IsParentItem)
                            {
                                c.ParentImage = ParentImageBrush;
                            }
                        }
                    }
                }
                else
                {
                    // When the second call fails, an error is shown and Commodities stays empty
                    // from the caller's earlier clear.
                    MessageBoxHelper.ShowError(response.FailureInformation, "", MessageBoxButtons.OK, null, 15, null, null, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }, this, ModelStatus.LoadingData);
        }
        /// <summary>
        /// Selecting all the Yards In the Collection
        /// </summary>
        private void SelectAllYards()
        {
            // Clearing before copying makes the selection an exact copy of YardCollection, with no
            // duplicates even when some yards were already selected.
            SelectedYardCollection.Clear();
            foreach (var selectedYardItem in YardCollection)
            {
                SelectedYardCollection.Add(selectedYardItem);
            }
            NotifyChanged("SelectedYardCollection");
        }
        /// <summary>
        /// Clearing selected Yards
        /// </summary>
        private void ClearAllYards()
        {
            // After this the request yard list is empty, and searches are sent with no yards.
            SelectedYardCollection.Clear();
            NotifyChanged("SelectedYardCollection");
        }
        /// <summary>
        /// Select Item from the Collection
        /// </summary>
        private void Select()
        {
            // With nothing picked the view stays open, so Select is a no-op until a row is chosen.
            if (SelectedCommodity == null)
                return;
            Controller.CloseViewForModel(this);
        }
        /// <summary>
        /// Clear Selected Commodity
        /// </summary>
        private void ClearSelection()
        {
            // Nulling before closing means that anything reading SelectedCommodity after the close
            // sees no pick.
            SelectedCommodity = null;
            Controller.CloseViewForModel(this);
        }
        /// <summary>
        /// Show All custom Method
        /// </summary>
        internal override void ShowAll()
        {
            // All show-all requests go to the variant that skips the assigned-parent filter.
            ShowAllMethod();
        }
        /// <summary>
        /// Trigger Search Custom method
        /// </summary>
        internal override void TriggerSearch()
        {
            // All search requests go to the variant that skips the assigned-parent filter and that
            // ignores whitespace-only text.
            TriggerSearchMethod();
        }

        /// <summary>
        /// The body is empty, so calling this has no effect in this model.
        /// </summary>
        internal override void ShowAllParent()
        {
            
        }
    }
}
