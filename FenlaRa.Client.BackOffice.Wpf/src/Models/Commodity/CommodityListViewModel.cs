/*
 * Backs a WPF commodity list screen. It loads commodity rows from the back-office service and
 * turns each one into a list item with a single colored tile, then offers sorting, editing,
 * pricing and inventory-creation actions on them. Three constructors build three different
 * toolbars: a full management view, a view seeded from a supplied list, and a selection view for
 * creating inventory. Loading runs through the ShowAll, ShowAllParent and TriggerSearch overrides,
 * which clear Commodities and refill it in AsyncWorker callbacks. Multi-step actions chain views
 * through ViewClosed handlers, and the push-pricing flow keeps the chosen parents and yards in two
 * public lists while it waits for its second view.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
   #region Usings

   using System;
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.Linq;
   using System.Linq.Expressions;
   using FenlaRa.Client.BackOffice.Wpf.Classes;
   using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
   using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
   using System.Windows.Media;
   using TextOptions = FenlaRa.Client.BackOffice.Wpf.TextOptions;
   using CODE.Framework.Core.Utilities;
   using CODE.Framework.Core.Utilities.Extensions;
   using FenlaRa.Client.Helpers.Extensions;
   using FenlaRa.Service.Contracts.BackOffice;
   using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
   using CODE.Framework.Wpf.Mvvm;
   using MessageBoxButtons = CODE.Framework.Wpf.Mvvm.MessageBoxButtons;

   #endregion Usings

   /// <summary>
   /// SearchString, SelectedYardCollection, Actions, Controller, Mapper and the status used by
   /// AsyncWorker are inherited from the SearchViewModel chain. The three internal overrides at the
   /// end are the hooks through which listing and searching start.
   /// </summary>
   public class CommodityListViewModel : SearchViewModel
   {
      /// <summary>
      /// Set to true by ShowAllParentMethod and to false by ShowAllMethod. RefreshDataQuick reads
      /// it to rerun the same listing mode, and TriggerSearchMethod drops non-parent results while
      /// it is true.
      /// </summary>
      private bool _parentOnly;
      /// <summary>
      /// Assigned only by the bool constructor and false for the other two. It is sent as the
      /// inventory filter flag on every listing, search and parent request.
      /// </summary>
      private bool _inventoryFilter;

      /// <summary>
      /// Placed on the tile of each parent item as it is built. The parameterless and bool
      /// constructors load the ParentCommodity resource into it, and the list constructor loads a
      /// favorite icon instead.
      /// </summary>
      public Brush ParentImageBrush;

      /// <summary>
      /// Backing field for IsParentChecked. It starts false and is reset to false by every full
      /// listing.
      /// </summary>
      private bool _isParentChecked = false;

      /// <summary>
      /// True only when the multiple-database license is present and held. LoadModuleLicense sets
      /// it, and it is read when toolbars are built and by the clone action's isValid check. The
      /// bool constructor never loads the license, so the flag stays false there.
      /// </summary>
      private bool _multiYardAccess = false;

      #region Commands

      #region Sorting

      #region Tile

      /// <summary>
      /// The sort commands are created only by the parameterless constructor, in LoadActions. Each
      /// command is paired with a direction flag that it flips after every use.
      /// </summary>
      public ViewAction SortTileCommand { get; set; }

      /// <summary>
      /// Direction handed to the next tile sort. It starts false and is flipped after each sort, so
      /// repeated clicks alternate the direction that is passed.
      /// </summary>
      public bool IsTileSortedAscending { get; set; }

      #endregion Tile

      #region Code

      public ViewAction SortCodeCommand { get; set; }

      public bool IsCodeSortedAscending { get; set; }

      #endregion Code

      #region Type

      public ViewAction SortTypeCommand { get; set; }

      public bool IsTypeSortedAscending { get; set; }

      #endregion Type

      #region ScalePrice

      public ViewAction SortScalePriceCommand { get; set; }

      public bool IsScalePriceSortedAscending { get; set; }

      #endregion ScalePrice

      #region MaxPrice

      public ViewAction SortMaxPriceCommand { get; set; }

      public bool IsMaxPriceSortedAscending { get; set; }

      #endregion MaxPrice

      #region Shrink

      public ViewAction SortShrinkCommand { get; set; }

      public bool IsShrinkSortedAscending { get; set; }

      #endregion Shrink

      #region Yard

      public ViewAction SortYardCommand { get; set; }

      public bool IsYardSortedAscending { get; set; }

      #endregion Yard

      #endregion Sorting

      #endregion Commands

      /// <summary>
      /// Rows shown in the list. The load methods clear this collection and add to it in place,
      /// while the sort commands replace it through the Commodities setter so that the swap is
      /// announced.
      /// </summary>
      private ObservableCollection<CommodityListDataViewModel> _commodities = new ObservableCollection<CommodityListDataViewModel>();

      /// <summary>
      /// Multi-selection used by the inventory-creation flow. The select-all and unselect-all
      /// methods change it in place rather than replacing it.
      /// </summary>
      private ObservableCollection<CommodityListDataViewModel> _selectedCommodities = new ObservableCollection<CommodityListDataViewModel>();

      /// <summary>
      /// Parent commodities picked in the push-pricing lookup. SetPriceChildren fills this list,
      /// and SavePriceCopy reads it later, after the price-selection view has closed.
      /// </summary>
      public List<CommodityListInformation> ParentCommoidtyPushPriceList = new List<CommodityListInformation>();

      /// <summary>
      /// Yards picked in the same push-pricing lookup. SetPriceChildren fills and clears this list
      /// together with the commodity list above.
      /// </summary>
      public List<YardListInformation> ParentYardPushPriceList = new List<YardListInformation>();

      // Auto-complete data
      private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();

      /// <summary>
      /// Builds the full management view. The license must be loaded before LoadActions, because
      /// LoadActions decides from _multiYardAccess whether to add the clone action. Data is not
      /// loaded here; it arrives through the base class's refresh hooks.
      /// </summary>
      public CommodityListViewModel() : base(AutoCompleteType.Commodities)
      {
         // Load parent image brush
         ParentImageBrush = GetBrushFromResource("ParentCommodity");

         // Load our license(s)
         LoadModuleLicense();

         // Load our actions
         LoadActions();
      }

      /// <summary>
      /// Builds the management toolbar and all of the sort commands. Multi-Parent Clone is added
      /// only when the license flag is already true. Push Parent Pricing is added regardless of the
      /// license.
      /// </summary>
      private void LoadActions()
      {
         // Edit action
         Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit),
                                    action: (a, o) =>
                                    {
                                       EditCommodity();
                                    },
                                    isValid: (a, o) => { return SelectedCommodity != null; },
                                    icon: "CODE.Framework-Icon-Edit"));

         // ScalePrice action
         Actions.Add(new ViewAction("Scale Pricing",
                                    action: (a, o) =>
                                    {
                                       OpenScalePricing();
                                    },
                                    icon: "CODE.Framework-Icon-List"));

         // Add action
         Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.New),
                                    action: (a, o) =>
                                    {
                                       // No ViewClosed hook is attached to the add view, so a
                                       // commodity added there only appears in this list after a
                                       // later reload.
                                       Controller.Action("Commodity", "Add");
                                    },
                                    icon: "CODE.Framework-Icon-Add"));

         if (_multiYardAccess)
         {
            Actions.Add(new ViewAction("Multi-Parent Clone",
                                       action: (a, o) =>
                                       {
                                          MulitParentClone();
                                       },
                                       isValid: (a, o) => _multiYardAccess,
                                       icon: "CODE.Framework-Icon-Cc"));
         }

         Actions.Add(new ViewAction("Push Parent Pricing",
                                    action: (a, o) =>
                                    {
                                       PushParentPricing();
                                    },
                                    icon: "CODE.Framework-Icon-Switch"));

         // Close is added last, so it comes after the other toolbar entries.
         Actions.Add(new CloseCurrentViewAction(this, "Close"));
         
         // Takes the same path as the Edit toolbar entry but has no isValid check. EditCommodity's
         // own null test covers the case where nothing is selected.
         EditCommand = new ViewAction("Edit",
                                      action: (a, o) =>
                                      {
                                         EditCommodity();
                                      },
                                      icon: "");
         
         SortTileCommand = new ViewAction("",
                                         action: (a, o) =>
                                         {
                                            // Each item built by this class carries exactly one
                                            // tile, so First reads that tile's menu text. The
                                            // sorted result replaces Commodities through the
                                            // setter. The flag is flipped only after the sort, so
                                            // each sort uses the value that was current before the
                                            // click.
                                            Commodities = Commodities.Sort(i => i.TileView.First().MenuText, IsTileSortedAscending);
                                            IsTileSortedAscending = !IsTileSortedAscending;
                                         },
                                         icon: "");

         SortCodeCommand = new ViewAction("",
                                         action: (a, o) =>
                                         {
                                            // The code sort orders by the displayed code, which
                                            // for disabled items already includes the appended
                                            // disabled word.
                                            Commodities = Commodities.Sort(i => i.Code, IsCodeSortedAscending);
                                            IsCodeSortedAscending = !IsCodeSortedAscending;
                                         },
                                         icon: "");

         SortTypeCommand = new ViewAction("",
                                         action: (a, o) =>
                                         {
                                            Commodities = Commodities.Sort(i => i.Type, IsTypeSortedAscending);
                                            IsTypeSortedAscending = !IsTypeSortedAscending;
                                         },
                                         icon: "");

         SortScalePriceCommand = new ViewAction("",
                                         action: (a, o) =>
                                         {
                                            Commodities = Commodities.Sort(i => i.ScalePrice, IsScalePriceSortedAscending);
                                            IsScalePriceSortedAscending = !IsScalePriceSortedAscending;
                                         },
                                         icon: "");

         SortMaxPriceCommand = new ViewAction("",
                                         action: (a, o) =>
                                         {
                                            Commodities = Commodities.Sort(i => i.MaxPrice, IsMaxPriceSortedAscending);
                                            IsMaxPriceSortedAscending = !IsMaxPriceSortedAscending;
                                         },
                                         icon: "");

         SortShrinkCommand = new ViewAction("",
                                         action: (a, o) =>
                                         {
                                            Commodities = Commodities.Sort(i => i.Shrink, IsShrinkSortedAscending);
                                            IsShrinkSortedAscending = !IsShrinkSortedAscending;
                                         },
                                         icon: "");

         SortYardCommand = new ViewAction("",
                                         action: (a, o) =>
                                         {
                                            // Yard holds the service's Name value, which every
                                            // load method copies into it.
                                            Commodities = Commodities.Sort(i => i.Yard, IsYardSortedAscending);
                                            IsYardSortedAscending = !IsYardSortedAscending;
                                         },
                                         icon: "");
      }


      /// <summary>
      /// Opens the edit view for the selected row and passes the selected Id together with the Ids
      /// of every listed row, in their current order. If the action yields a ViewResult, closing
      /// that view calls RefreshDataMethod, which re-reads exactly the rows currently listed.
      /// </summary>
      private void EditCommodity()
      {
         // With no selection there is nothing to edit. The Edit toolbar entry is also disabled in
         // that case through its isValid check.
         if (SelectedCommodity == null) return;
         var result = Controller.Action("Commodity", "Edit", new
                                                                        {
                                                                           commodityId = SelectedCommodity.Id, selectedCommoditiesIds = Commodities.Select(c => c.Id).ToList()
                                                                        }).Result as ViewResult;

         if (result != null)
         {
            result.ViewClosed += (s, e) => RefreshDataMethod();
         }
      }

      /// <summary>
      /// Sends every listed row to the scale-pricing view, not just the selected one. When that
      /// view closes, the listed rows are refreshed.
      /// </summary>
      private void OpenScalePricing()
      {
         // Projects each row into the DTO that the pricing view takes. Yard is copied back into
         // YardName, and only the price and unit fields travel with the Id, code and description.
         var commList = Commodities.Select(commodity => new CommodityListInformation()
                                                        {
                                                           Id = commodity.Id,
                                                           Code = commodity.Code,
                                                           PrintDescription = commodity.PrintDescription,
                                                           YardName = commodity.Yard,
                                                           ScalePrice = commodity.ScalePrice,
                                                           UnitOfMeasure = commodity.UnitOfMeasure,
                                                           UnitOfMeasureId = commodity.UnitOfMeasureId,
                                                           MaxPrice = commodity.MaxPrice,
                                                           MaxUnitId = commodity.MaxUnitId,
                                                           MaxUnit = commodity.MaxUnit,
                                                        }).ToList();

         // If the result is not a ViewResult, no refresh is hooked and the list stays as it is.
         var result = Controller.Action("Commodity", "EditScalePrice", new
         {
            selectedCommoidtyList = commList
         }).Result as ViewResult;

         if (result != null)
         {
            result.ViewClosed += (s, e) => RefreshDataMethod();
         }
      }

      /// <summary>
      /// Builds a view over a supplied list of commodities. The rows are loaded immediately, and
      /// the toolbar differs from LoadActions: Multi-Parent Clone is always added but enabled only
      /// under the license, while Push Parent Pricing is added only when the license is held. This
      /// constructor creates no sort commands.
      /// </summary>
      public CommodityListViewModel(List<CommodityListInformation> commodityList) : base(AutoCompleteType.Commodities)
      {
         // Load parent image brush
         ParentImageBrush = GetBrushFromResource("CODE.Framework-Icon-Favorite");

         // Load our license(s)
         LoadModuleLicense();

         // Load commodity list
         LoadCommodityList(commodityList);

         // Edit action
         Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit),
                                    action: (a, o) =>
                                    {
                                       EditCommodity();
                                    },
                                    isValid: (a, o) => { return SelectedCommodity != null; },
                                    icon: "CODE.Framework-Icon-Edit"));

         // ScalePrice action
         Actions.Add(new ViewAction("Scale Pricing",
                                    action: (a, o) =>
                                    {
                                       // Unlike OpenScalePricing, this passes no commodity list to
                                       // the scale-pricing view.
                                       var result = Controller.Action("Commodity", "EditScalePrice").Result as ViewResult;

                                       if (result != null)
                                       {
                                          result.ViewClosed += (s, e) => RefreshDataMethod();
                                       }
                                    },
                                    icon: "CODE.Framework-Icon-List"));

         // Add action
         Actions.Add(new ViewAction("Add",
                                    action: (a, o) =>
                                    {
                                       Controller.Action("Commodity", "Add");
                                    },
                                    icon: "CODE.Framework-Icon-Add"));

         // Added unconditionally in this constructor, but its isValid check keeps it enabled only
         // while _multiYardAccess is true.
         Actions.Add(new ViewAction("Multi-Parent Clone",
                                    action: (a, o) =>
                                    {
                                       MulitParentClone();
                                    },
                                  isValid: (a, o) => _multiYardAccess,
                                  icon: "CODE.Framework-Icon-Cc"));

         // The license was loaded earlier in this constructor, so this check sees the flag's real
         // value.
         if (_multiYardAccess)
         {
               Actions.Add(new ViewAction("Push Parent Pricing",
                                    action: (a, o) => PushParentPricing(),
                                    icon: "CODE.Framework-Icon-Switch"));
         }

         Actions.Add(new CloseCurrentViewAction(this, "Close"));
                  
         // Repeats EditCommodity's logic inline: it skips when nothing is selected, passes the
         // selected Id and all listed Ids, and refreshes the listed rows when the view closes.
         EditCommand = new ViewAction("Edit",
                                      action: (a, o) =>
                                      {
                                         if (SelectedCommodity == null) return;

                                         var result = Controller.Action("Commodity", "Edit", new
                                                                                             {
                                                                                                commodityId = SelectedCommodity.Id, selectedCommoditiesIds = Commodities.Select(c => c.Id).ToList()
                                                                                             }).Result as ViewResult;

                                         if (result != null)
                                         {
                                            result.ViewClosed += (s, e) => RefreshDataMethod();
                                         }
                                      },
                                      icon: "");

      }

      /// <summary>
      /// Builds the selection view used to create inventory from commodities. It offers only select
      /// all, unselect all, auto create and close. It neither loads the license nor creates the
      /// edit or sort commands, and it stores the flag so that every request filters for inventory.
      /// </summary>
      public CommodityListViewModel(bool fromUserMenu) : base(AutoCompleteType.Commodities)
      {
         _inventoryFilter = fromUserMenu;
         // Load parent image brush
         ParentImageBrush = GetBrushFromResource("ParentCommodity");


         // The button captions are looked up from the localized text list by binding code.
         Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text,
                                    action: (a, o) =>
                                    {
                                       SelectAllCommodities();
                                    },
                                    icon: "CODE.Framework-Icon-SelectAll"));

         Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnSelectAll).Text,
                                    action: (a, o) =>
                                    {
                                       UnSelectAllCommodities();
                                    },
                                    icon: "CODE.Framework-Icon-Undo"));

         // Starts the inventory-creation flow for whatever SelectedCommodities holds when the
         // button is pressed.
         Actions.Add(new ViewAction("Auto Create Inventory",
                                    action: (a, o) =>
                                    {
                                       GetCommodityToInventoryInformation();
                                    },
                                    icon: "CODE.Framework-Icon-Sync"));

         Actions.Add(new CloseCurrentViewAction(this, "Close"));
      }

      /// <summary>
      /// Sent as IncludeDisabled on listing and search requests. For parent listings it is applied
      /// on the client instead.
      /// </summary>
      public bool IncludeInactive { get; set; }

      /// <summary>
      /// The localized "include disabled" label with a question mark appended.
      /// </summary>
      public string IncludeInactiveDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeDisabled).Text + "?";

      /// <summary>
      /// Gets or sets the edit command.
      /// </summary>
      /// <value>The edit command.</value>
      public ViewAction EditCommand { get; set; }

      /// <summary>
      /// Sent with search requests as IsParentChecked. ShowAllMethod resets it to false and raises
      /// the notification so that the bound checkbox follows.
      /// </summary>
      public bool IsParentChecked
      {
         get { return _isParentChecked; }
         set
         {
            _isParentChecked = value;
            NotifyChanged("IsParentChecked");
         }
      }

      /// <summary>
      /// The setter raises the change notification. The sort commands depend on this, because they
      /// swap in a whole new collection rather than reordering the existing one.
      /// </summary>
      public ObservableCollection<CommodityListDataViewModel> Commodities
      {
         get { return _commodities; }
         set
         {
            _commodities = value;
            NotifyChanged("Commodities");
         }
      }

      /// <summary>
      /// Replacing this collection raises no notification. For that reason the select methods
      /// change it in place and announce the change themselves.
      /// </summary>
      public ObservableCollection<CommodityListDataViewModel> SelectedCommodities
      {
         get { return _selectedCommodities; }
         set
         {
            _selectedCommodities = value;
         }
      }

      private CommodityListDataViewModel _selectedCommodity;
      /// <summary>
      /// Setting the selection re-runs every action's isValid check, which enables or disables the
      /// Edit entry.
      /// </summary>
      public CommodityListDataViewModel SelectedCommodity
      {
         get { return _selectedCommodity; }
         set
         {
            _selectedCommodity = value;
            NotifyChanged("SelectedCommodity");
            InvalidateAllActions();
         }
      }

      /// <summary>
      /// Empties the selection in place, so bindings that hold this collection see the change.
      /// </summary>
      private void UnSelectAllCommodities()
      {
         SelectedCommodities.Clear();
         NotifyChanged("SelectedCommodities");
      }

      /// <summary>
      /// Clears the selection before copying, so repeated calls never add a row twice. Afterwards
      /// the selection holds every row currently listed, in list order.
      /// </summary>
      private void SelectAllCommodities()
      {
         SelectedCommodities.Clear();
         foreach (var commodity in Commodities)
         {
            SelectedCommodities.Add(commodity);
         }
         NotifyChanged(nameof(SelectedCommodities));
      }

      /// <summary>
      /// Adds one row per given DTO without clearing first, so the rows are appended to whatever is
      /// already listed. Unlike the search and listing paths, no disabled suffix is added to codes
      /// here.
      /// </summary>
      private void LoadCommodityList(List<CommodityListInformation> commodityList)
      {
         foreach (var commodityInfo in commodityList)
         {
            var commodityItem = new CommodityListDataViewModel();
            // Mapper copies the matching properties. Yard and TileView are then set by hand,
            // because they come from the Name field and from several tile fields.
            Mapper.Map(commodityInfo, commodityItem);

            commodityItem.Yard = commodityInfo.Name;

            commodityItem.TileView =
            new List<InventoryListDescriptionTileModel>()
            {
               new InventoryListDescriptionTileModel()
               {
                  // The color strings go through WPF's BrushConverter and are cast to
                  // SolidColorBrush. ParentImage is set only for parent items, using the brush
                  // chosen by the constructor.
                  MenuText = commodityInfo.MenuText,
                  Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.ForegroundColor),
                  TextSize = commodityInfo.TextSize,
                  TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.BackgroundColor),
                  ParentImage = commodityItem.IsParentItem ? ParentImageBrush : null
               }
            };

            Commodities.Add(commodityItem);
         }

         NotifyChanged(nameof(Commodities));
      }

      /// <summary>
      /// The getter hands back a new empty item on every read, so only the setter matters. It
      /// appends the picked suggestion part to the current search text. A null item or an empty
      /// part leaves SearchString unchanged.
      /// </summary>
      public AutoCompleteSuggestionItem SuggestionPicked
      {
         get { return new AutoCompleteSuggestionItem(); }
         set
         {
            // If there is data in the suggestion value object then let's put it in the container
            if (value != null && !string.IsNullOrEmpty(value.SuggestedPart))
            {
               // Appends to the text rather than replacing it. For example, with search text "cop"
               // and a suggested part "per", the text becomes "copper".
               SearchString += value.SuggestedPart;
               NotifyChanged("");
            }
         }
      }

      /// <summary>
      /// Holds the auto-complete suggestions. Replacing the collection through this setter raises
      /// no notification.
      /// </summary>
      public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
      {
         get { return _autoCompleteSuggestions; }
         set { _autoCompleteSuggestions = value; }
      }

      /// <summary>
      /// Sets _multiYardAccess from the license list. It is true only when an entry for
      /// multiple-database support exists and reports HasLicense; a missing entry counts the same
      /// as an unlicensed one.
      /// </summary>
      private void LoadModuleLicense()
      {
         var multiYardLicense = YardOptions.LicenseList.FirstOrDefault(l => l.SoftwareType == SoftwareModule.MultipleDatabaseSupport);
         if (multiYardLicense != null && multiYardLicense.HasLicense)
         {
            _multiYardAccess = true;
         }
         else
         {
            _multiYardAccess = false;
         }

         // Re-runs the isValid checks, since the clone action's check reads the flag set above.
         InvalidateAllActions();
      }

      /// <summary>
      /// Reloads in the current mode. With no search text it repeats the parent-only listing or the
      /// full listing that last ran; otherwise it reruns the search. For example, after
      /// ShowAllParent, _parentOnly is true and SearchString is empty, so a quick refresh calls
      /// ShowAllParent again.
      /// </summary>
      public void RefreshDataQuick()
      {
         if (string.IsNullOrEmpty(SearchString))
         {
            if (_parentOnly)
            {
               ShowAllParent();
            }
            else
            {
               ShowAll();
            }
         }
         else
         {
            TriggerSearch();
         }
      }

      /// <summary>
      /// Re-reads only the rows already in the list, by their Ids, rather than rerunning the last
      /// query. It is used after the edit and scale-pricing views close. The list is cleared only
      /// once a successful response has arrived, so a failure leaves the old rows in place.
      /// </summary>
      public void RefreshDataMethod()
      {
         #region Build Request

         var request = new RefreshCommoidtyListRequest();

         // The Ids are taken from the rows before the call, so the response is expected to cover
         // that same set of rows.
         foreach (var commodity in Commodities)
         {
            request.CommodityIdList.Add(commodity.Id);
         }

         #endregion Build Request

         AsyncWorker.Execute(() => RefreshCommodityList(request),
                             response =>
                             {
                                if (response.Success)
                                {
                                   // Rebuilt in the order the service returns, so any client-side
                                   // sort applied earlier is lost.
                                   Commodities.Clear();
                                   // Populate Commodities
                                   foreach (var commodityInfo in response.CommodityList)
                                   {
                                      var commodityItem = new CommodityListDataViewModel { };
                                      Mapper.Map(commodityInfo, commodityItem);

                                      commodityItem.Yard = commodityInfo.Name;

                                      commodityItem.TileView =
                                                              new List<InventoryListDescriptionTileModel>()
                                                              {
                                                                 new InventoryListDescriptionTileModel()
                                                                 {
                                                                    MenuText = commodityInfo.MenuText,
                                                                    Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.ForegroundColor),
                                                                    TextSize = commodityInfo.TextSize,
                                                                    TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.BackgroundColor),
                                                                    ParentImage = commodityItem.IsParentItem ? ParentImageBrush : null
                                                                 }
                                                              };

                                      Commodities.Add(commodityItem);
                                   }
                                   NotifyChanged("Commodities");
                                }
                                else
                                {
                                   MessageBoxHelper.ShowError(response.FailureInformation);
                                }
                             },
                             this,
                             ModelStatus.Refreshing);
      }

      /// <summary>
      /// Each static wrapper in this class has the same shape. It calls one IBackOfficeService
      /// operation through a new ServiceHelper, casts the result to the expected response type, and
      /// replaces a null result with PopulateNullResponse. The AsyncWorker callbacks then read
      /// Success and FailureInformation from it.
      /// </summary>
      private static RefreshCommodityListResponse RefreshCommodityList(RefreshCommoidtyListRequest request)
      {
         var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.RefreshCommodityList(request)) as RefreshCommodityListResponse;
         if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<RefreshCommodityListResponse>();

         return returnValue;
      }

      /// <summary>
      /// The same wrapper shape, for the search operation.
      /// </summary>
      private static SearchCommodityListResponse SearchCommodityList(SearchCommodityListRequest request)
      {
         var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchCommodityList(request)) as SearchCommodityListResponse;
         if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<SearchCommodityListResponse>();

         return returnValue;
      }

      /// <summary>
      /// Runs the search for the current text across the yards selected in the base view. It sends
      /// the parent flag, the inventory filter and IncludeInactive with the request. Results are
      /// filtered for parent mode and given the disabled suffix before they are added as rows.
      /// </summary>
      private void TriggerSearchMethod()
      {
         #region Build Request

         // The yards come from SelectedYardCollection in the base view and are mapped into service
         // DTOs.
         var yardList = new List<YardListInformation>();

         foreach (var yard in SelectedYardCollection)
         {
            var yardInfo = new YardListInformation();
            Mapper.Map(yard, yardInfo);
            yardList.Add(yardInfo);
         }

         // The text is trimmed only for this test; the untrimmed text is what gets sent. Blank
         // text returns before the list is cleared, so the rows already shown stay as they were.
         if (string.IsNullOrEmpty(SearchString.Trim()))
         {
            return;
         }

         #endregion Build Request

         // The list is cleared before the request goes out. It is therefore empty while the search
         // runs, and it stays empty if the search fails.
         Commodities.Clear();
         AsyncWorker.Execute(() => SearchCommodityList(new SearchCommodityListRequest
                                                       {
                                                          IsParentChecked = IsParentChecked,
                                                          SearchText = SearchString,
                                                          YardList = yardList,
                                                          IsInventoryFilterOn = _inventoryFilter,
                                                          IncludeDisabled = IncludeInactive
                                                       }),
                             response =>
                             {
                                if (response.Success)
                                {
                                   // In parent mode, results that are not parent items are dropped
                                   // on the client. Outside parent mode, every result is kept.
                                   var list = response.Commodities.Where(item => !_parentOnly || item.IsParentItem);
                                   foreach (var commodityInfo in list)
                                   {
                                      var commodityItem = new CommodityListDataViewModel();
                                      Mapper.Map(commodityInfo, commodityItem);

                                      // A disabled item's code gets a space and the localized
                                      // disabled word appended. For example, code A1 becomes "A1 "
                                      // followed by that word. The suffixed text is also what the
                                      // code sort orders by.
                                      if (commodityInfo.IsDisabled)
                                      {
                                         commodityItem.Code = commodityItem.Code + " " +
                                                              TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Disabled).Text;
                                      }

                                      commodityItem.Yard = commodityInfo.Name;

                                      commodityItem.TileView =
                                       new List<InventoryListDescriptionTileModel>()
                                       {
                                             new InventoryListDescriptionTileModel()
                                             {
                                                MenuText = commodityInfo.MenuText,
                                                Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.ForegroundColor),
                                                TextSize = commodityInfo.TextSize,
                                                TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.BackgroundColor),
                                                ParentImage = commodityItem.IsParentItem ? ParentImageBrush : null
                                             }
                                       };

                                      // No Commodities notification is raised here; the rows
                                      // appear through the collection's own change events.
                                      Commodities.Add(commodityItem);
                                   }
                                }
                                else
                                {
                                   MessageBoxHelper.ShowError(response.FailureInformation);
                                }
                             },
                             this,
                             ModelStatus.Refreshing);
      }

      /// <summary>
      /// The same wrapper shape, for the full listing operation.
      /// </summary>
      private static GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
      {
         var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityList(request)) as GetCommodityListResponse;
         if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<GetCommodityListResponse>();

         return returnValue;
      }

      /// <summary>
      /// Lists every commodity for the selected yards and leaves parent mode. It also clears the
      /// search text, so a later RefreshDataQuick picks a listing rather than a search.
      /// </summary>
      private void ShowAllMethod()
      {
         _parentOnly = false;
         IsParentChecked = false; //Change checkbox if color is changed in AddCommodity screen

         #region Build Request

         // Cleared before the request goes out, so the list stays empty when the call fails.
         Commodities.Clear();
         SearchString = "";

         var yardList = new List<YardListInformation>();

         foreach (var yard in SelectedYardCollection)
         {
            var yardInfo = new YardListInformation();
            Mapper.Map(yard, yardInfo);
            yardList.Add(yardInfo);
         }

         #endregion Build Request

         // IsParentChecked was reset above, so ShowParentItemsOnly is always sent as false from
         // this method.
         AsyncWorker.Execute(() => GetCommodityList(new GetCommodityListRequest
                                                    {
                                                       ShowParentItemsOnly = IsParentChecked,
                                                       YardList = yardList,
                                                       InventoryFilterOn = _inventoryFilter,
                                                       IncludeDisabled = IncludeInactive
                                                    }),
                              response =>
                              {
                                 if (response.Success)
                                 {
                                    foreach (var commodityInfo in response.CommodityList)
                                    {
                                       var commodityitem = new CommodityListDataViewModel();
                                       Mapper.Map(commodityInfo, commodityitem);

                                       // The same disabled-code suffix as in the search path.
                                       if (commodityInfo.IsDisabled)
                                       {
                                          commodityitem.Code = commodityitem.Code + " " +
                                                               TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Disabled).Text;
                                       }
                                       commodityitem.Yard = commodityInfo.Name;

                                       commodityitem.TileView =
                                       new List<InventoryListDescriptionTileModel>()
                                       {
                                          new InventoryListDescriptionTileModel()
                                          {
                                             MenuText = commodityInfo.MenuText,
                                             Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.ForegroundColor),
                                             TextSize = commodityInfo.TextSize,
                                             TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.BackgroundColor),
                                             ParentImage = commodityitem.IsParentItem ? ParentImageBrush : null
                                          }
                                       };

                                       Commodities.Add(commodityitem);
                                    }
                                 }
                                 else
                                 {
                                    MessageBoxHelper.ShowError(response.FailureInformation);
                                 }
                              },
                              this,
                              ModelStatus.Refreshing);
      }

      /// <summary>
      /// The same wrapper shape, for the parent listing operation.
      /// </summary>
      private static GetParentCommoditiesResponse GetParentCommodities(GetParentCommoditiesRequest request)
      {
         var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.GetParentCommodities(request)) as GetParentCommoditiesResponse;
         if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<GetParentCommoditiesResponse>();

         return returnValue;
      }

      /// <summary>
      /// Lists parent commodities and switches into parent mode. Only the inventory filter is sent,
      /// and disabled items are filtered on the client.
      /// </summary>
      private void ShowAllParentMethod()
      {
         _parentOnly = true;
         Commodities.Clear();
         SearchString = "";

         #region Build Request

         var yardList = new List<YardListInformation>();

         foreach (var yard in SelectedYardCollection)
         {
            var yardInfo = new YardListInformation();
            Mapper.Map(yard, yardInfo);
            yardList.Add(yardInfo);
         }
         #endregion Build Request

         AsyncWorker.Execute(() => GetParentCommodities(new GetParentCommoditiesRequest { IsInventoryFilterOn = _inventoryFilter }),//got rid of yard list because that setting is in the database table not in userfilter
                             response =>
                             {
                                if (response.Success)
                                {
                                   // For example, with IncludeInactive false a disabled parent is
                                   // skipped. With it true, the parent is shown with the disabled
                                   // suffix.
                                   foreach (var commodityInfo in response.Commodities.Where(itm => IncludeInactive || !itm.IsDisabled))
                                   {
                                      var commodityitem = new CommodityListDataViewModel();
                                      Mapper.Map(commodityInfo, commodityitem);
                                      if (commodityInfo.IsDisabled)
                                      {
                                         commodityitem.Code = commodityitem.Code + " " +
                                                              TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Disabled).Text;
                                      }
                                      commodityitem.Yard = commodityInfo.Name;

                                      commodityitem.TileView =
                                       new List<InventoryListDescriptionTileModel>()
                                       {
                                       new InventoryListDescriptionTileModel()
                                       {
                                          MenuText = commodityInfo.MenuText,
                                          Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.ForegroundColor),
                                          TextSize = commodityInfo.TextSize,
                                          TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.BackgroundColor),
                                          ParentImage = commodityitem.IsParentItem ? ParentImageBrush : null
                                       }
                                       };
                                      Commodities.Add(commodityitem);
                                   }
                                }
                                else
                                {
                                   MessageBoxHelper.ShowError(response.FailureInformation);
                                }
                             },
                             this,
                             ModelStatus.Refreshing);
      }

      /// <summary>
      /// First step of cloning: it opens the multi-select commodity lookup. When that view closes,
      /// CreateChildrenCheck decides whether to continue.
      /// </summary>
      private void MulitParentClone()
      {
         var eventSinks = new ViewResultEventSinks();
         eventSinks.ViewClosed += CreateChildrenCheck;
         Controller.Action("Commodity", "CommodityLookupMultiSelect", new { isMultiSelect = true }, eventSinks);
      }

      /// <summary>
      /// Reads the lookup's model and asks for confirmation only when at least one commodity was
      /// chosen. An empty pick ends the flow without a message.
      /// </summary>
      private void CreateChildrenCheck(object sender, ViewResultEventArgs args)
      {
         var commodityMulitSelect = args.ViewResult.Model as CommodityLookupMultiSelectViewModel;
         // If any are chosen create children
         if (commodityMulitSelect.SelectedCommodities.Any())
         {
            MessageBoxHelper.ShowQuestion("You are about to create child commodities. Do you want to continue?",
                                          "Child Commodities",
                                          buttons: MessageBoxButtons.YesNo,
                                          callback:
                                             response =>
                                             {
                                                // Nothing is created unless the answer is Yes.
                                                if (response.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                {
                                                   // The original sender and args are passed on, so
                                                   // CreateChildren reads the same lookup model.
                                                   CreateChildren(sender, args);
                                                }
                                             });
         }
      }

      /// <summary>
      /// The same wrapper shape, for creating child commodities from parents.
      /// </summary>
      private static CreateChildCommoiditiesFromParentsResponse CreateChildCommoiditiesFromParents(CreateChildCommoiditiesFromParentsRequest request)
      {
         var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.CreateChildCommoiditiesFromParents(request)) as CreateChildCommoiditiesFromParentsResponse;
         if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<CreateChildCommoiditiesFromParentsResponse>();

         return returnValue;
      }

      /// <summary>
      /// Maps the chosen parent commodities and the yards picked in the lookup into DTOs. It then
      /// sends them to the service in a single request.
      /// </summary>
      private void CreateChildren(object sender, ViewResultEventArgs args)
      {
         var commodityMulitSelect = args.ViewResult.Model as CommodityLookupMultiSelectViewModel;
         var commoidtyList = new List<CommodityListInformation>();
         var yardList = new List<YardListInformation>();

         foreach (var commodity in commodityMulitSelect.SelectedCommodities)
         {
            var commodityInfo = new CommodityListInformation();
            Mapper.Map(commodity, commodityInfo);
            commoidtyList.Add(commodityInfo);
         }

         foreach (var yard in commodityMulitSelect.SelectedYardCollection)
         {
            var yardInfo = new YardListInformation();
            Mapper.Map(yard, yardInfo);
            yardList.Add(yardInfo);
         }

         // A single request carries every selected parent and every chosen yard.
         AsyncWorker.Execute(() => CreateChildCommoiditiesFromParents(new CreateChildCommoiditiesFromParentsRequest
                                                                      {
                                                                         ParentCommodityList = commoidtyList,
                                                                         YardList = yardList
                                                                      }),
                             response =>
                             {
                                // A message is shown on both success and failure. The list itself
                                // is not reloaded.
                                MessageBoxHelper.Show(response.Success ? "The new commodities have been created!" : response.FailureInformation);
                             },
                             this,
                             ModelStatus.Refreshing);
      }

      /// <summary>
      /// First step of pushing prices: it opens the same multi-select lookup used for cloning. When
      /// it closes, SetPriceChildren stores the choices.
      /// </summary>
      private void PushParentPricing()
      {
         var eventSinks = new ViewResultEventSinks();
         eventSinks.ViewClosed += SetPriceChildren;
         Controller.Action("Commodity", "CommodityLookupMultiSelect", new { isMultiSelect = true }, eventSinks);
      }

      /// <summary>
      /// Stores the lookup's chosen parents and yards in the two public lists. It then opens the
      /// price-selection view, but only when at least one commodity was chosen.
      /// </summary>
      private void SetPriceChildren(object sender, ViewResultEventArgs args)
      {
         var commodityMulitSelect = args.ViewResult.Model as CommodityLookupMultiSelectViewModel;
         // Both lists are cleared each time the lookup closes. An empty pick therefore leaves them
         // empty and opens no further view.
         ParentCommoidtyPushPriceList.Clear();
         ParentYardPushPriceList.Clear();

         if (commodityMulitSelect.SelectedCommodities.Any())
         {
            // Populate the commoditylistinformation used by the methods below.
            foreach (var commodity in commodityMulitSelect.SelectedCommodities)
            {
               var commodityInfo = new CommodityListInformation();
               Mapper.Map(commodity, commodityInfo);
               ParentCommoidtyPushPriceList.Add(commodityInfo);
            }
            // Populate the yardListInformation used by the methods below.
            foreach(var yard in commodityMulitSelect.SelectedYardCollection)
            {
               var yardInfo = new YardListInformation();
               Mapper.Map(yard, yardInfo);
               ParentYardPushPriceList.Add(yardInfo);
            }
            // After the collection list is poplatted then call method to get the agreement on paramaters on what to copy.
            GetPriceCopyParamaters();
         }

      }

      /// <summary>
      /// Second step: opens the price-selection view with no parameters. When that view closes,
      /// SavePriceCopy runs.
      /// </summary>
      private void GetPriceCopyParamaters()
      {
         var eventSinks = new ViewResultEventSinks();
         eventSinks.ViewClosed += SavePriceCopy;
         Controller.Action("Commodity", "CommoditySelectPrices", new { } , eventSinks);
      }

      /// <summary>
      /// The same wrapper shape, for copying parent pricing.
      /// </summary>
      private static CopyParentPricingResponse CopyParentPricing(CopyParentPricingRequest request)
      {
         var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.CopyParentPricing(request)) as CopyParentPricingResponse;
         if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<CopyParentPricingResponse>();

         return returnValue;
      }

      /// <summary>
      /// Final step: sends the parents and yards stored by SetPriceChildren together with the three
      /// copy flags read from the price-selection view. A message reports the outcome, and the list
      /// is not reloaded.
      /// </summary>
      private void SavePriceCopy(object sender, ViewResultEventArgs args)
      {
         var commodityMulitSelect = args.ViewResult.Model as CommoditySelectPricesViewModel;
         AsyncWorker.Execute(() => CopyParentPricing(new CopyParentPricingRequest
                                                         {
                                                            ParentCommodityList = ParentCommoidtyPushPriceList,
                                                            YardList = ParentYardPushPriceList,
                                                            CopyRewards = commodityMulitSelect.CopyRewards,
                                                            CopyScalePrices = commodityMulitSelect.CopyScalePrices,
                                                            CopyTierPrices = commodityMulitSelect.CopyTierPrices
                                                         }),
                             response =>
                             {
                                MessageBoxHelper.Show(response.Success ? "The new prices have been copied!" : response.FailureInformation);
                             },
                             this,
                             ModelStatus.Refreshing);
      }

      /// <summary>
      /// Starts inventory creation from the current multi-selection. With nothing selected it shows
      /// a notification and stops. Otherwise it opens the inventory-data view, whose closing leads
      /// to CreateNewInventory.
      /// </summary>
      private void GetCommodityToInventoryInformation()
      {
         if (!SelectedCommodities.Any())
         {
            Controller.Notification("Please select at\r\nleast one commodity");
            return;
         }

         // The selection is copied into a new List, so the view receives a snapshot that later
         // changes to SelectedCommodities do not alter.
         var selected = new List<CommodityListDataViewModel>(SelectedCommodities);

         var eventSinks = new ViewResultEventSinks();
         eventSinks.ViewClosed += CreateInventory;

         Controller.Action("Commodity", "GetInventoryCreationData",
                           new
                           {
                              selectedCommodities = selected
                           }, eventSinks);
      }

      /// <summary>
      /// Handles the inventory-data view closing. It passes the same sender and args to
      /// CreateNewInventory, which does the work.
      /// </summary>
      private void CreateInventory(object sender, ViewResultEventArgs args)
      {
         var commodityMulitSelect = args.ViewResult.Model as CommodityToInventoryCreationViewModel;

         CreateNewInventory(sender, args);
      }
      /// <summary>
      /// Builds one request entry per commodity left in the inventory-data view and sends them all
      /// in a single call. On success it shows a status message and reloads the list in its current
      /// mode.
      /// </summary>
      private void CreateNewInventory(object sender, ViewResultEventArgs args)
      {
         var commodityMulitSelect = args.ViewResult.Model as CommodityToInventoryCreationViewModel;
         // Returns quietly when the closed view's model is not the inventory-creation model.
         if (commodityMulitSelect == null) return;

         // The user may remove every commodity in that view; in that case nothing is sent.
         if (!commodityMulitSelect.Commodities.Any())
         {
            Controller.Notification("Please select at\r\nleast one commodity");
            return;
         }

         var request = new CopyCommodityToInventoryParentRequest();

         foreach (var item in commodityMulitSelect.Commodities)
         {
            // Only the first new tile of each item is used for its colors, size and menu text.
            var invTile = item.NewInventoryTileView.FirstOrDefault();

            // Prices, shrink, type and max unit are sent as zero or empty, and the item is sent as
            // enabled. For example, an item with an empty NewInventoryTileView is sent with
            // foreground #FFFFFF, background #000000, text size 12 and empty menu text.
            var myCommodity = new CommodityToInventoryListInformation()
                              {
                                 CommodityInfo = new CommodityListInformation
                                                 {
                                                    Id = item.Id,
                                                    Code = item.Code,
                                                    PrintDescription = item.PrintDescription,
                                                    ScalePrice = 0,
                                                    MaxPrice = 0,
                                                    MaxUnit = string.Empty,
                                                    Type = string.Empty,
                                                    Shrink = 0,
                                                    IsDisabled = false,
                                                    ForegroundColor = invTile != null ? invTile.ForegroundColor : "#FFFFFF",
                                                    BackgroundColor = invTile != null ? invTile.BackgroundColor : "#000000",
                                                    TextSize = invTile != null ? invTile.TextSize : 12,
                                                    ParentId = item.ParentId,
                                                    YardId = item.YardId,
                                                    MenuText = invTile != null ? invTile.MenuText : ""
                                                 },
                                 MakeInventoryParent = item.MakeInventoryParent
                              };

            // An item that is not made an inventory parent is attached under the parent chosen for
            // it in the view.
            if (!myCommodity.MakeInventoryParent)
            {
               myCommodity.SelectedParentId = item.SelectedInventoryParent.Id;
            }

            request.ParentCommodityList.Add(myCommodity);
         }

         AsyncWorker.Execute(() => CopyCommodityToInventoryParent(request),
                             response =>
                             {
                                if (response.Success)
                                {
                                   StatusMessageHelper.Show("New inventory items created.");
                                   // RefreshDataQuick reruns the current search or listing, so the
                                   // new items can show up.
                                   RefreshDataQuick();
                                }
                                else
                                {
                                   MessageBoxHelper.ShowError(response.FailureInformation);
                                }
                             },
                             this,
                             ModelStatus.Refreshing);
      }

      /// <summary>
      /// The same wrapper shape, for creating inventory from commodities.
      /// </summary>
      private static CopyCommodityToInventoryParentResponse CopyCommodityToInventoryParent(CopyCommodityToInventoryParentRequest request)
      {
         var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.CopyCommodityToInventoryParent(request)) as CopyCommodityToInventoryParentResponse;
         if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<CopyCommodityToInventoryParentResponse>();

         return returnValue;
      }

      /// <summary>
      /// These three overrides route the base class's refresh hooks to the private loaders.
      /// RefreshDataQuick also calls them directly.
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

   }
}
