/*
 * Drives an inventory list screen. The constructor reads the multi-yard license and builds the
 * toolbar actions and the edit, status and sort commands. Rows come from one of three back-office
 * service calls: list all, text search, or parent items. Each call runs through AsyncWorker and
 * fills InventoryCommodities with mapped rows, each carrying one display tile. A licensed "create
 * parent" action opens a multi-select view, asks for confirmation when it closes, and then asks
 * the service to create child items for the chosen parents in the chosen yards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// Overrides the three loading entry points of SearchViewModel. It keeps the row collection,
    /// the current selection, auto-complete suggestions and three sort-direction flags.
    /// </summary>
    public class InventoryListViewModel : SearchViewModel
    {
        /// <summary>
        /// Set once in the constructor. It is given to a row's tile only when that row is a parent
        /// item, so other tiles get a null ParentImage.
        /// </summary>
        public Brush ParentImageBrush;
        private ObservableCollection<InventoryListDataViewModel> _inventoryCommodities = new ObservableCollection<InventoryListDataViewModel>();
        private InventoryListDataViewModel _selectedInventoryCommodity;
        private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();
        private string _searchString = string.Empty;
        /// <summary>
        /// Set only by LoadModuleLicense. The create-parent action's can-execute lambda reads it
        /// each time it is evaluated.
        /// </summary>
        private bool _multiYardAccess;

        public ViewAction SortOnHandCommand { get; set; }
        /// <summary>
        /// Each sort flag is passed to Sort and then flipped, so repeated clicks on the same column
        /// alternate direction. All three flags start false.
        /// </summary>
        public bool IsOnHandSortedAssending { get; set; }

        public ViewAction SortPriceCommand { get; set; }
        public bool IsPriceSortedAssending { get; set; }

        public ViewAction SortDescriptionCommand { get; set; }
        public bool IsDescriptionSortedAssending { get; set; }

        /// <summary>
        /// The base is given the inventory auto-complete type. The brush and license are loaded
        /// before the actions are built.
        /// </summary>
        public InventoryListViewModel() : base(AutoCompleteType.Inventory, false)
        {
            ParentImageBrush = GetBrushFromResource("ParentCommodity");
            LoadModuleLicense();
            LoadActions();
        }

        private void LoadActions()
        {
            // Enabled only while _multiYardAccess is true, meaning a license entry for the
            // inventory multi-yard module exists and is licensed.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CreateParent).Text, false,
                (a, o) =>
                {
                    MultiParentClone();
                }, (a, o) => _multiYardAccess, "", brushResourceKey: "CODE.Framework-Icon-Cc"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, false,
                (a, o) =>
                {
                    // Opens the add view. If a ViewResult comes back, the list reloads through
                    // RefreshData once that view closes.
                    var result = Controller.Action("Inventory", "Add").Result as ViewResult;
                    if (result != null) result.ViewClosed += (s, e) => RefreshData();
                }, brushResourceKey: "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Status).Text, false, (a, o) =>
            {
                InventoryStatus();
            }, brushResourceKey: "CODE.Framework-Icon-Zoom"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false,
                (a, o) =>
                {
                    // The action is also disabled by its can-execute lambda when nothing is
                    // selected. This check covers direct invocation.
                    if (SelectedInventoryCommodity == null) return;
                    // Besides the selected id, it passes the Id of every row currently listed
                    // under the name yardList. The edit view receives the whole visible list, in
                    // its current sort order.
                    var result =
                        Controller.Action("Inventory", "Edit",
                            new { id = SelectedInventoryCommodity.Id, yardList = InventoryCommodities.Select(i => i.Id).ToList() }).Result as
                            ViewResult;
                    if (result != null) result.ViewClosed += (s, e) => RefreshData();

                }, (a, o) => SelectedInventoryCommodity != null, brushResourceKey: "CODE.Framework-Icon-Edit"));
            // Closes the view that hosts this model without touching the loaded data.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) =>
            {
                Controller.CloseViewForModel(this);
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            // Same body as the Edit toolbar action but with no can-execute lambda, so the null
            // check is its only guard.
            EditCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false,
                (a, o) =>
                {
                    if (SelectedInventoryCommodity == null) return;
                    var result =
                        Controller.Action("Inventory", "Edit",
                            new { id = SelectedInventoryCommodity.Id, yardList = InventoryCommodities.Select(i => i.Id).ToList() }).Result as
                            ViewResult;
                    if (result != null) result.ViewClosed += (s, e) => RefreshData();
                });

            StatusCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Status), false, (a, o) =>
            {
                InventoryStatus();
            });

            // Sorting reassigns the collection instead of reordering it in place. The setter's
            // NotifyChanged then rebinds the list. The current selection is not cleared.
            SortOnHandCommand = new ViewAction("", false, (a, o) =>
            {

                InventoryCommodities = InventoryCommodities.Sort(i => i.TotalOnHand, IsOnHandSortedAssending);
                IsOnHandSortedAssending = !IsOnHandSortedAssending;

            });

            SortPriceCommand = new ViewAction("", false, (a, o) =>
            {
                InventoryCommodities = InventoryCommodities.Sort(i => i.Price, IsPriceSortedAssending);
                IsPriceSortedAssending = !IsPriceSortedAssending;

            });

            SortDescriptionCommand = new ViewAction("", false, (a, o) =>
            {
                InventoryCommodities = InventoryCommodities.Sort(i => i.PrintDescription, IsDescriptionSortedAssending);
                IsDescriptionSortedAssending = !IsDescriptionSortedAssending;

            });
        }

        public bool IncludeInactive { get; set; }
        /// <summary>
        /// Built from the DisplayInactive text option with a question mark appended.
        /// </summary>
        public string IncludeInactiveDisplay => $"{Helper.GetTextOptionsText(TextBindingName.DisplayInactive)}?";

        public ViewAction EditCommand { get; set; }
        public ViewAction StatusCommand { get; set; }

        public ObservableCollection<InventoryListDataViewModel> InventoryCommodities
        {
            get { return _inventoryCommodities; }
            set
            {
                _inventoryCommodities = value;
                // Raised only when the whole collection is replaced, as the sort commands do.
                // Clear and Add on the existing collection rely on its own change events.
                NotifyChanged();
            }
        }

        public InventoryListDataViewModel SelectedInventoryCommodity
        {
            get { return _selectedInventoryCommodity; }
            set
            {
                _selectedInventoryCommodity = value;
                // Makes the Edit action's can-execute re-evaluate on each selection change. No
                // property-changed notification is raised for this property.
                InvalidateAllActions();
            }
        }

        public AutoCompleteSuggestionItem SuggestionPicked
        {
            // The getter always returns a fresh empty item, so a picked suggestion is never kept.
            // The setter appends the suggested part, for example "bol" plus "ts" gives "bolts",
            // then raises a change notification with an empty name.
            get { return new AutoCompleteSuggestionItem(); }
            set
            {
                if (value != null && !String.IsNullOrEmpty(value.SuggestedPart))
                {
                    SearchString += value.SuggestedPart;
                    NotifyChanged("");
                }
            }
        }

        public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
        {
            get { return _autoCompleteSuggestions; }
            // Replacing the collection raises no notification, so bindings keep the old instance.
            set
            {
                _autoCompleteSuggestions = value;
            }
        }

        private void LoadModuleLicense()
        {
            // A missing license entry and an entry without HasLicense both leave multi-yard access
            // off.
            var mod = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.InventoryMultiYard);

            if (mod != null && mod.HasLicense)
            {
                _multiYardAccess = true;
            }
            else
            {
                _multiYardAccess = false;
            }
            // Refreshes every action's enabled state after the flag changes.
            InvalidateAllActions();
        }

        private void InventoryStatus()
        {
            // With no selection the status view opens with no arguments. Otherwise it gets the
            // selected row's id and yard id.
            if (SelectedInventoryCommodity == null) Controller.Action("Inventory", "InventoryStatus");
            else Controller.Action("Inventory", "InventoryStatus", new { id = SelectedInventoryCommodity.Id, yard = SelectedInventoryCommodity.YardId });
        }

        /// <summary>
        /// The callbacks read response.Success without a null check. A null result, or one of
        /// another type, is therefore replaced by the response PopulateNullResponse builds.
        /// </summary>
        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetInventoryList(request)) as GetInventoryListResponse;
            return response ?? Classes.ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();
        }

        private void ShowAllMethod()
        {
            // Old rows and search text are cleared before the request. A failed call therefore
            // leaves the list empty.
            InventoryCommodities.Clear();
            SearchString = "";
            var yardList = new List<Guid>();
            // Each selected yard is mapped into a YardListInformation only to take its Id for the
            // request.
            foreach (var modelYard in SelectedYardCollection)
            {
                YardListInformation yardx = new YardListInformation();
                Mapper.Map(modelYard, yardx);
                yardList.Add(yardx.Id);
            }
            // Inactive items are filtered by the service here through ActiveOnly, while search and
            // parent loading filter on the client. The second lambda receives the response and
            // fills the list.
            AsyncWorker.Execute(() => GetInventoryList(new GetInventoryListRequest { ActiveOnly = !IncludeInactive, Yards = yardList }),
            response =>
            {
                if (response.Success)
                {
                    foreach (var inventoryItem in response.InventoryItems)
                    {
                        var viewModelInventoryItem = new InventoryListDataViewModel();
                        Mapper.Map(inventoryItem, viewModelInventoryItem);
                        // Disabled items keep their description with a space and the Inactive text
                        // option appended, so "Hammer" becomes "Hammer" followed by that text.
                        if (inventoryItem.IsDisabled)
                        {
                            viewModelInventoryItem.PrintDescription = viewModelInventoryItem.PrintDescription + " " + Helper.GetTextOptionsText(TextBindingName.Inactive);
                        }
                        // The service supplies tile colors as strings. BrushConverter parses them
                        // and the result is cast to SolidColorBrush.
                        viewModelInventoryItem.TileView = new List<InventoryListDescriptionTileModel>
                        {
                            new InventoryListDescriptionTileModel
                            {
                                MenuText = inventoryItem.MenuText,
                                Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(inventoryItem.ForegroundColor),
                                TextSize = inventoryItem.TextSize,
                                TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(inventoryItem.BackgroundColor),
                                ParentImage = !viewModelInventoryItem.IsParentItem ? null : ParentImageBrush
                            }
                        };
                        // Rows are added one at a time to the existing collection, so the bound
                        // list grows as rows are mapped.
                        InventoryCommodities.Add(viewModelInventoryItem);
                    }
                }
                else
                {
                    // On failure only the failure text is shown. Nothing is added.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Refreshing);
        }

        private static SearchInventoryResponse SearchInventory(SearchInventoryRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.SearchInventory(request)) as SearchInventoryResponse;
            return response ?? Classes.ServiceHelper.PopulateNullResponse<SearchInventoryResponse>();
        }

        private void TriggerSearchMethod()
        {
            var yardList = new List<Guid>();
            foreach (var modelYard in SelectedYardCollection)
            {
                YardListInformation yardx = new YardListInformation();
                Mapper.Map(modelYard, yardx);
                yardList.Add(yardx.Id);
            }

            // A blank or whitespace-only search returns before clearing, so the rows already shown
            // stay. The yard list above is built either way.
            if (String.IsNullOrEmpty(SearchString.Trim())) return;
            InventoryCommodities.Clear();
            // The untrimmed SearchString is sent, together with the selected yard ids.
            AsyncWorker.Execute(() => SearchInventory(new SearchInventoryRequest { SearchText = SearchString, Yards = yardList }),
            response =>
            {
                if (response.Success)
                {
                    // A row is kept if inactive items are wanted or the row is not disabled. For
                    // example, with IncludeInactive false a disabled item is dropped.
                    foreach (var inventoryItem in response.InventoryList.Where(itm => IncludeInactive || !itm.IsDisabled))
                    {
                        var viewModelInventoryItem = new InventoryListDataViewModel();
                        Mapper.Map(inventoryItem, viewModelInventoryItem);
                        if (inventoryItem.IsDisabled)
                        {
                            viewModelInventoryItem.PrintDescription = viewModelInventoryItem.PrintDescription + " " + Helper.GetTextOptionsText(TextBindingName.Inactive);
                        }
                        viewModelInventoryItem.TileView = new List<InventoryListDescriptionTileModel>
                        {
                            new InventoryListDescriptionTileModel
                            {
                                MenuText = inventoryItem.MenuText,
                                Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(inventoryItem.ForegroundColor),
                                TextSize = inventoryItem.TextSize,
                                TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(inventoryItem.BackgroundColor),
                                ParentImage = !viewModelInventoryItem.IsParentItem ? null : ParentImageBrush
                            }
                        };
                        InventoryCommodities.Add(viewModelInventoryItem);
                    }
                }
                else
                {
                    // The list was cleared before the call, so a failed search leaves it empty.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Refreshing);
        }

        private static GetParentInventoryItemsResponse GetParentInventoryItems(GetParentInventoryItemsRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetParentInventoryItems(request)) as GetParentInventoryItemsResponse;
            return response ?? Classes.ServiceHelper.PopulateNullResponse<GetParentInventoryItemsResponse>();
        }

        private void ShowAllParentMethod()
        {
            // Clears the rows and the search text like ShowAllMethod. The request carries neither
            // yard ids nor search text.
            InventoryCommodities.Clear();
            SearchString = "";
            AsyncWorker.Execute(() => GetParentInventoryItems(new GetParentInventoryItemsRequest()),
           response =>
           {
               if (response.Success)
               {
                   // Same client-side inactive filter as the search path.
                   foreach (var inventoryItem in response.ParentInventoryList.Where(itm => IncludeInactive || !itm.IsDisabled))
                   {
                       var viewModelInventoryItem = new InventoryListDataViewModel();
                       Mapper.Map(inventoryItem, viewModelInventoryItem);
                       if (inventoryItem.IsDisabled)
                       {
                           viewModelInventoryItem.PrintDescription = viewModelInventoryItem.PrintDescription + " " + Helper.GetTextOptionsText(TextBindingName.Inactive);
                       }
                       viewModelInventoryItem.TileView = new List<InventoryListDescriptionTileModel>
                        {
                            new InventoryListDescriptionTileModel
                            {
                                MenuText = inventoryItem.MenuText,
                                Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(inventoryItem.ForegroundColor),
                                TextSize = inventoryItem.TextSize,
                                TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(inventoryItem.BackgroundColor),
                                ParentImage = !viewModelInventoryItem.IsParentItem ? null : ParentImageBrush
                            }
                        };
                       InventoryCommodities.Add(viewModelInventoryItem);
                   }
               }
               else
               {
                   MessageBoxHelper.ShowError(response.FailureInformation);
               }
           }, this, ModelStatus.Refreshing);
        }

        /// <summary>
        /// The three overrides only forward to the private loaders, one per source.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        internal override void ShowAllParent()
        {
            ShowAllParentMethod();
        }

        private void MultiParentClone()
        {
            // The event sink is passed to the multi-select view, so its ViewClosed reaches
            // CreateChildrenCheck. The view is asked for parent items only, with multi-yard
            // selection.
            var resultCreateParent = new ViewResultEventSinks();
            resultCreateParent.ViewClosed += CreateChildrenCheck;
            Controller.Action("Inventory", "InventoryMultiSelect", new { isParentOnly = true, isYardMulti = true }, resultCreateParent);
        }

        private void CreateChildrenCheck(object sender, ViewResultEventArgs args)
        {
            // A confirmation is asked only when the closed view's model is a multi-select model
            // with at least one selected item and not cancelled. Answering No stops, and Yes hands
            // the same arguments on to CreateChildren.
            var result = args.ViewResult.Model as InventoryLookupMultiSelectViewModel;
            if (result != null && result.SelectedInventory.Any())
            {
                if (result.IsCancel) return;

                MessageBoxHelper.Show("", Helper.GetTextOptionsText(TextBindingName.CreateChildWarning), MessageBoxButtons.YesNo,
                                      MessageBoxImages.Warning,
                                      (a) => {
                                                 if (a.ModelMessageBox.Result == MessageBoxResults.No) return;
                                                 CreateChildren(sender, args);
                                             });
            }
        }


        /// <summary>
        /// Same null-response substitution as the other service wrappers.
        /// </summary>
        private static CreateChildInventoryFromParentResponse CreateChildInventoryFromParent(CreateChildInventoryFromParentRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.CreateChildInventoryFromParent(request)) as CreateChildInventoryFromParentResponse;
            return response ?? Classes.ServiceHelper.PopulateNullResponse<CreateChildInventoryFromParentResponse>();
        }

        private void CreateChildren(object sender, ViewResultEventArgs args)
        {
            // The dialog model is read again from the arguments. Nothing is sent if it is missing
            // or was cancelled.
            var result = args.ViewResult.Model as InventoryLookupMultiSelectViewModel;
            var invList = new List<InventoryListInformation>();
            var yardList = new List<Guid>();

            if (result == null || result.IsCancel) return;
            if (result != null)
            {
                // Each selected item is mapped into the contract type the create request expects.
                foreach (var r in result.SelectedInventory)
                {
                    InventoryListInformation r1 = new InventoryListInformation();
                    Mapper.Map(r, r1);
                    invList.Add(r1);
                }

                // Yard ids come from the multi-select view's own yard selection, not from this
                // list's selected yards.
                yardList.AddRange(result.SelectedYardCollection.Select(item => item.Id));
            }

            // All chosen parents and yards go in one request. The callback shows either the
            // success text or the failure text, and the list is not reloaded.
            AsyncWorker.Execute(() => CreateChildInventoryFromParent(new CreateChildInventoryFromParentRequest { ParentInventoryList = invList, YardIds = yardList }),
           response =>
           {
               MessageBoxHelper.Show(response.Success ? Helper.GetTextOptionsText(TextBindingName.CreateChildSuccessful) : response.FailureInformation);
           }, this, ModelStatus.Refreshing);
        }
    }
}
