/*
 * Backs a WPF screen for designing touch button menus laid out as a grid of Rows by Columns cells,
 * where each cell holds a TouchViewAction and empty cells are filled with Blank placeholders.
 * Menus, commodity or inventory items and group lists come from IBackOfficeService through small
 * wrapper methods and are shown through filtered collection views. Most edits (name, type, grid
 * size, button edits, drags, font size) call Save, which sends the non-blank buttons to the
 * service and then reloads the menu list. Reloading reselects the current menu by Id, which
 * reloads its buttons. The _isLoading flag stops saving while a menu is being filled in, and
 * _clickCount with a short delay turns rapid font-size changes into one save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Utilities;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ButtonMaker
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    /// <summary>
    /// Code here finds grid cells by their Row and Column values, never by their position in
    /// TouchActions, so the order of that list does not decide where a button sits.
    /// </summary>
    public class DesignViewModel : TouchActionViewModel
    {
        /// <summary>
        /// HOME_MENU and SUB_MENU are the only two entries of ModelTypeList; a new menu always
        /// starts as HOME_MENU, and the chosen value is saved as MenuInformation.Type.
        /// </summary>
        private const string HOME_MENU = "Home screen";
        private const string SUB_MENU = "Sub menu";

        /// <summary>
        /// The collections and views made in Initialize must exist before the loaders fill them.
        /// SelectedMenuType is set last because its setter loads the item list and calls
        /// AddNewMenu, which needs TouchActions and the default grid. LoadMenus runs
        /// asynchronously, so its results can arrive after AddNewMenu has given the menu a fresh
        /// Id.
        /// </summary>
        public DesignViewModel(MenuType menuType)
        {
            Initialize();
            LoadMenus();
            LoadCommodityGroupComboList();
            LoadInventoryGroupComboList();
            LoadActions();
            SelectedMenuType = (int) menuType;
        }

        #region Properties

        public ViewAction AddColumnCommand { get; set; }

        public ViewAction AddCommodityCommand { get; set; }

        public ViewAction AddInventoryCommand { get; set; }

        public ViewAction AddMenuCommand { get; set; }

        public ViewAction AddRowCommand { get; set; }

        public TouchViewActionBehavior BehaviorType { get; set; }

        public ICollectionView ButtonMenuListsView { get; set; }

        public CollectionViewSource CollectionViewMenuList { get; set; }

        private int _columns;

        /// <summary>
        /// Values below 1 are stored as 1, so setting 0 or -2 gives a one-column grid; the setter
        /// does not save or add blank cells by itself.
        /// </summary>
        public int Columns
        {
            get { return _columns; }
            set
            {
                if (value < 1)
                    value = 1;
                _columns = value;
                NotifyChanged("Columns");
            }
        }

        public ObservableCollection<CommodityListDataViewModel> Commodities { get; set; }

        private ObservableCollection<UserDefinedComboListViewModel> _commodityGroups;

        public ObservableCollection<UserDefinedComboListViewModel> CommodityGroups
        {
            get { return _commodityGroups; }
            set
            {
                _commodityGroups = value;
                NotifyChanged("CommodityGroups");
            }
        }

        public ViewAction DeleteMenuCommand { get; set; }

        private string _filterString;

        /// <summary>
        /// Only re-runs the filter on Items; no change notification is raised, and nothing happens
        /// before Items has been created.
        /// </summary>
        public string FilterString
        {
            get => _filterString;
            set
            {
                _filterString = value;
                Items?.Refresh();
            }
        }

        /// <summary>
        /// The smallest and largest entries, 6 and 84, are the same bounds that SetGlobalFontSize
        /// and TextSizeChange clamp button sizes to.
        /// </summary>
        public ObservableCollection<int> FontSizes { get; private set; }

        public Guid Id { get; set; }

        private bool _includeInactive;

        /// <summary>
        /// When false, FilterCommodityList and FilterInventoryList hide disabled items; setting it
        /// re-runs the filter.
        /// </summary>
        public bool IncludeInactive
        {
            get => _includeInactive;
            set
            {
                _includeInactive = value;
                Items?.Refresh();
            }
        }

        public ObservableCollection<InventoryListDataViewModel> Inventories { get; set; }

        private ObservableCollection<UserDefinedComboListViewModel> _inventoryGroups;

        public ObservableCollection<UserDefinedComboListViewModel> InventoryGroups
        {
            get { return _inventoryGroups; }
            set
            {
                _inventoryGroups = value;
                NotifyChanged("InventoryGroups");
            }
        }

        private bool _isGoToMenu;

        /// <summary>
        /// Setting true switches BehaviorType to GoToMenu; setting false leaves BehaviorType as it
        /// was.
        /// </summary>
        public bool IsGoToMenu
        {
            get { return _isGoToMenu; }
            set
            {
                _isGoToMenu = value;
                if (_isGoToMenu)
                    BehaviorType = TouchViewActionBehavior.GoToMenu;
                NotifyChanged("IsGoToMenu");
            }
        }

        private bool _isSelectCommodity;

        /// <summary>
        /// Both this and IsSelectInventory map to the same Item behavior; only setting true changes
        /// BehaviorType.
        /// </summary>
        public bool IsSelectCommodity
        {
            get { return _isSelectCommodity; }
            set
            {
                _isSelectCommodity = value;
                if (_isSelectCommodity)
                    BehaviorType = TouchViewActionBehavior.Item;
                NotifyChanged("IsSelectCommodity");
            }
        }

        private bool _isSelectInventory;

        public bool IsSelectInventory
        {
            get { return _isSelectInventory; }
            set
            {
                _isSelectInventory = value;
                if (_isSelectInventory)
                    BehaviorType = TouchViewActionBehavior.Item;
                NotifyChanged("IsSelectInventory");
            }
        }

        public ICollectionView Items { get; set; }

        private ObservableCollection<MenuListViewModel> _menuLists;

        public ObservableCollection<MenuListViewModel> MenuLists
        {
            get { return _menuLists; }
            set
            {
                _menuLists = value;
                NotifyChanged("MenuLists");
            }
        }

        public List<EnumsForBinding<MenuType>> MenuTypeList { get; private set; }

        private string _modelName;

        /// <summary>
        /// An equal value returns at once, so rebinding the same name does not save. Any other
        /// value calls Save, which returns without calling the service while _isLoading is set, as
        /// during AddNewMenu and LoadMenu.
        /// </summary>
        public string ModelName
        {
            get => _modelName;
            set
            {
                if (_modelName == value)
                    return;
                _modelName = value;
                NotifyChanged("ModelName");
                Save();
            }
        }

        private string _modelType;

        /// <summary>
        /// Follows the same rule as ModelName: unchanged values are ignored, and changed ones save
        /// unless a menu is loading.
        /// </summary>
        public string ModelType
        {
            get => _modelType;
            set
            {
                if (_modelType == value)
                    return;
                _modelType = value;
                NotifyChanged("ModelType");
                Save();
            }
        }

        public ObservableCollection<string> ModelTypeList { get; private set; }

        public ViewAction PreviewMenuCommand { get; set; }

        public ViewAction RemoveColumnCommand { get; set; }

        public ViewAction RemoveRowCommand { get; set; }

        private int _rows;

        /// <summary>
        /// Clamped to at least 1 in the same way as Columns, without saving or filling cells.
        /// </summary>
        public int Rows
        {
            get { return _rows; }
            set
            {
                if (value < 1)
                    value = 1;
                _rows = value;
                NotifyChanged("Rows");
            }
        }

        private TouchViewAction _selectedAction;

        public TouchViewAction SelectedAction
        {
            get { return _selectedAction; }
            set
            {
                _selectedAction = value;
                NotifyChanged("SelectedAction");
            }
        }

        private CommodityListDataViewModel _selectedCommodity;

        public CommodityListDataViewModel SelectedCommodity
        {
            get { return _selectedCommodity; }
            set
            {
                _selectedCommodity = value;
                NotifyChanged("SelectedCommodity");
            }
        }

        private UserDefinedComboListViewModel _selectedCommodityGroup;

        /// <summary>
        /// The filter treats the "All" entry, whose Id is Guid.Empty, the same as no selection, so
        /// every group passes.
        /// </summary>
        public UserDefinedComboListViewModel SelectedCommodityGroup
        {
            get { return _selectedCommodityGroup; }
            set
            {
                _selectedCommodityGroup = value;
                NotifyChanged("SelectedCommodityGroup");
                Items?.Refresh();
            }
        }

        private int? _selectedGlobalFontSize;

        /// <summary>
        /// A non-null value is pushed to every non-blank button through SetGlobalFontSize; null
        /// changes no button and only shows that the buttons have no common size.
        /// </summary>
        public int? SelectedGlobalFontSize
        {
            get => _selectedGlobalFontSize;
            set
            {
                _selectedGlobalFontSize = value;
                NotifyChanged(nameof(SelectedGlobalFontSize));
                SetGlobalFontSize();
            }
        }

        private InventoryListDataViewModel _selectedInventory;

        public InventoryListDataViewModel SelectedInventory
        {
            get { return _selectedInventory; }
            set
            {
                _selectedInventory = value;
                NotifyChanged("SelectedInventory");
            }
        }

        private UserDefinedComboListViewModel _selectedInventoryGroup;

        public UserDefinedComboListViewModel SelectedInventoryGroup
        {
            get { return _selectedInventoryGroup; }
            set
            {
                _selectedInventoryGroup = value;
                NotifyChanged("SelectedInventoryGroup");
                Items?.Refresh();
            }
        }

        private MenuListViewModel _selectedMenu;

        /// <summary>
        /// Setting a menu loads its grid through LoadMenu; setting null leaves the current grid in
        /// place because LoadMenu returns at once.
        /// </summary>
        public MenuListViewModel SelectedMenu
        {
            get { return _selectedMenu; }
            set
            {
                _selectedMenu = value;
                NotifyChanged("SelectedMenu");
                LoadMenu();
            }
        }

        private MenuListViewModel _selectedMenuItem;

        public MenuListViewModel SelectedMenuItem
        {
            get { return _selectedMenuItem; }
            set
            {
                _selectedMenuItem = value;
                NotifyChanged("SelectedMenuItem");
            }
        }

        private int _selectedMenuType;

        /// <summary>
        /// Value 0 switches the designer to commodity items and any other value to inventory items.
        /// Each switch reloads the item list, clears the search text, discards the current grid for
        /// a new menu and re-filters the menu list to the new type.
        /// </summary>
        public int SelectedMenuType
        {
            get { return _selectedMenuType; }
            set
            {
                _selectedMenuType = value;
                NotifyChanged("SelectedMenuType");

                if (value == 0)
                {
                    IsGoToMenu = false;
                    IsSelectInventory = false;
                    IsSelectCommodity = true;
                    ShowAllParent();
                }
                else
                {
                    IsGoToMenu = false;
                    IsSelectCommodity = false;
                    IsSelectInventory = true;
                    ShowAllParentInventory();
                }

                // Setting FilterString refreshes Items, and the list being loaded by ShowAllParent
                // or ShowAllParentInventory replaces Items when its response arrives.
                FilterString = string.Empty;
                AddNewMenu();
                SelectionMenuListsView?.Refresh();
                Items?.Refresh();
            }
        }

        public ICollectionView SelectionMenuListsView { get; set; }

        private bool _showUnplacedItems;

        /// <summary>
        /// When on, items already on a button of this grid or listed on another menu of the same
        /// type are hidden.
        /// </summary>
        public bool ShowUnplacedItems
        {
            get => _showUnplacedItems;
            set
            {
                _showUnplacedItems = value;
                NotifyChanged("ShowUnplacedItems");
                Items?.Refresh();
            }
        }

        public string Text1 => ModelName;

        public ViewAction TextSizeDownCommand { get; set; }

        public ViewAction TextSizeUpCommand { get; set; }

        public Brush ParentImageBrush;
        public string ViewTitle => "Button Menu Designer";

        #endregion Properties

        #region  Private Methods

        /// <summary>
        /// Fills every cell of the Rows by Columns grid that has no button with a Blank
        /// placeholder. With Rows 7 and Columns 3 and buttons at (row 0, column 0) and (row 2,
        /// column 1), 19 placeholders are added to reach 21 cells. Buttons outside the grid are
        /// neither removed nor moved.
        /// </summary>
        private void AddButtonsToEmptySpaces()
        {
            var maxRow = Rows;
            var maxColumn = Columns;

            for (var rowCount = 0; rowCount < maxRow; rowCount++)
            for (var columnCount = 0; columnCount < maxColumn; columnCount++)
                if (!TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount))
                    TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked)
                    {
                        Row = rowCount,
                        Column = columnCount,
                        BehaviorType = TouchViewActionBehavior.Blank,
                        BackgroundColor = Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString(),
                        MenuId = Id
                    });
            // TouchActions is changed in place, so this raises a change for the property name as
            // well.
            NotifyChanged("TouchActions");
        }

        /// <summary>
        /// A negative value removes only the last column (Columns - 1) before shrinking, whatever
        /// its size, so buttons in it are dropped. Columns never goes below 1, and removing the
        /// only remaining column does nothing.
        /// </summary>
        private void AddColumns(int columns)
        {
            if (columns < 0 && Columns <= 1)
                return;
            if (columns < 0)
            {
                var column = Columns - 1;
                // ToList takes a snapshot first, because removing from TouchActions while the
                // Where query is still reading it would throw.
                foreach (var touchAction in TouchActions.Where(touchAction => touchAction.Column == column).ToList())
                    TouchActions.Remove(touchAction);
            }

            // Growing from 3 to 4 columns leaves column 3 empty until AddButtonsToEmptySpaces puts
            // a Blank in it for each row; the Columns setter keeps the value at least 1.
            Columns += columns;
            AddButtonsToEmptySpaces();
            Items?.Refresh();
            Save();
        }

        /// <summary>
        /// Opens the commodity add view; when it closes, the group list and the commodity list are
        /// reloaded so a newly added commodity can appear in Items.
        /// </summary>
        private void AddCommodity()
        {
            var resultEventSinks = new ViewResultEventSinks();
            resultEventSinks.ViewClosed += (s, a) =>
            {
                LoadCommodityGroupComboList();
                ShowAllParent();
            };
            Controller.Action("Commodity", "Add", null, resultEventSinks);
        }

        /// <summary>
        /// Works like AddCommodity but for inventory, reloading the inventory groups and the
        /// inventory item list after the view closes.
        /// </summary>
        private void AddInventory()
        {
            var resultEventSinks = new ViewResultEventSinks();
            resultEventSinks.ViewClosed += (s, a) =>
            {
                LoadInventoryGroupComboList();
                ShowAllParentInventory();
            };
            Controller.Action("Inventory", "Add", null, resultEventSinks);
        }

        /// <summary>
        /// Starts an unsaved menu with a fresh Id and a 7 by 3 grid of blanks. _isLoading is set so
        /// the ModelName and ModelType setters do not save it at once. Clearing SelectedMenu first
        /// keeps LoadMenu from loading another menu over it, and the next Save sends the new Id.
        /// </summary>
        public void AddNewMenu()
        {
            _isLoading = true;

            SelectedMenu = null;
            SelectedGlobalFontSize = null;
            Id = Guid.NewGuid();
            ModelName = "New Menu";
            ModelType = HOME_MENU;
            TouchActions.Clear();
            Rows = 7;
            Columns = 3;
            AddButtonsToEmptySpaces();

            _isLoading = false;
        }

        /// <summary>
        /// Same rule as AddColumns: a negative value drops the buttons in the last row, and Rows is
        /// clamped to at least 1, so removing the only remaining row does nothing.
        /// </summary>
        private void AddRow(int rows)
        {
            if (rows < 0 && Rows <= 1)
                return;
            if (rows < 0)
            {
                var row = Rows - 1;
                foreach (var touchAction in TouchActions.Where(touchAction => touchAction.Row == row).ToList())
                    TouchActions.Remove(touchAction);
            }

            // Same flow as AddColumns: the Rows setter clamps, new cells get blanks, the item
            // filter is re-run and the grid is saved.
            Rows += rows;
            AddButtonsToEmptySpaces();
            Items?.Refresh();
            Save();
        }

        /// <summary>
        /// Asks for confirmation and deletes SelectedMenu only when the answer is Yes; any other
        /// answer changes nothing.
        /// </summary>
        private void DeleteDisclaimer()
        {
            Helpers.MessageBoxHelper.Show(
                Helper.GetTextOptionsText(TextBindingName.ButtonMakerDeleteMenuConfirm),
                "Delete Menu", MessageBoxButtons.YesNo, MessageBoxImages.Stop,
                x =>
                {
                    if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                        DeleteMenu(SelectedMenu);
                });
        }

        /// <summary>
        /// Task.Run moves the blocking service call off the calling thread. The as cast turns a
        /// null or wrongly typed result into null, which is replaced with the value from
        /// PopulateNullResponse before callers read Success.
        /// </summary>
        private Task<DeleteMenuResponse> DeleteMenu(DeleteMenuRequest request)
        {
            return Task.Run(() => new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteMenu(request)) as DeleteMenuResponse ??
                                  ServiceHelper.PopulateNullResponse<DeleteMenuResponse>());
        }

        /// <summary>
        /// After a successful delete the menu leaves MenuLists and the designer starts a new menu;
        /// a failure only shows the service's error text.
        /// </summary>
        private async void DeleteMenu(MenuListViewModel menu)
        {
            if (menu == null)
                return;

            var response = await DeleteMenu(new DeleteMenuRequest
            {
                MenuId = menu.Id
            });
            if (response.Success)
            {
                MenuLists.Remove(SelectedMenu);
                SelectedMenu = null;
                AddNewMenu();
            }
            else
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation, "Menu Deletion Error");
            }
        }

        /// <summary>
        /// Checks run in order: unplaced only, group, inactive, then text. An item passes the text
        /// check when the search text is empty or when it is a case-insensitive substring of
        /// PrintDescription or Code, so "cof" matches the code "COF01".
        /// </summary>
        private bool FilterCommodityList(object item)
        {
            var commodity = item as CommodityListDataViewModel;

            if (commodity == null) return false;

            if (ShowUnplacedItems)
            {
                // The current grid is read from TouchActions rather than from the stored menu, so
                // buttons not yet saved already count as placed.
                if (TouchActions.Any(x => x.CommodityId == commodity.Id))
                    return false;
                // Other menus are read through SelectionMenuListsView, so only menus of the
                // selected menu type are checked, and the current menu is skipped by Id because
                // TouchActions covers it.
                if (SelectionMenuListsView.Cast<MenuListViewModel>().Where(x => x.Id != Id).Any(y => y.CommodityIds.Contains(commodity.Id)))
                    return false;
            }

            if (SelectedCommodityGroup != null && SelectedCommodityGroup.Id != Guid.Empty &&
                commodity.CommodityGroupUdlvId != SelectedCommodityGroup.Id)
                return false;

            if (!IncludeInactive && commodity.IsDisabled)
                return false;
            if (string.IsNullOrEmpty(FilterString))
                return true;
            if (commodity.PrintDescription.ToLower().Contains(FilterString.ToLower()) ||
                commodity.Code.ToLower().Contains(FilterString.ToLower()))
                return true;

            return false;
        }

        /// <summary>
        /// Uses the same rules and order as FilterCommodityList, matching inventory buttons by
        /// InventoryId and groups by ReportGroupTypeUdlvId.
        /// </summary>
        private bool FilterInventoryList(object item)
        {
            var inventory = item as InventoryListDataViewModel;

            if (inventory == null) return false;

            if (ShowUnplacedItems)
            {
                if (TouchActions.Any(x => x.InventoryId == inventory.Id))
                    return false;
                if (SelectionMenuListsView.Cast<MenuListViewModel>().Where(x => x.Id != Id).Any(y => y.InventoryIds.Contains(inventory.Id)))
                    return false;
            }

            if (SelectedInventoryGroup != null && SelectedInventoryGroup.Id != Guid.Empty &&
                inventory.ReportGroupTypeUdlvId != SelectedInventoryGroup.Id)
                return false;

            if (!IncludeInactive && inventory.IsDisabled)
                return false;
            if (string.IsNullOrEmpty(FilterString))
                return true;
            if (inventory.PrintDescription.ToLower().Contains(FilterString.ToLower()) ||
                inventory.Code.ToLower().Contains(FilterString.ToLower()))
                return true;

            return false;
        }

        /// <summary>
        /// Uses the same background-call and null-response pattern as the DeleteMenu wrapper.
        /// </summary>
        private Task<GetButtonMenuResponse> GetButtonMenu(GetButtonMenuRequest request)
        {
            return Task.Run(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetButtonMenu(request)) as GetButtonMenuResponse ??
                                  ServiceHelper.PopulateNullResponse<GetButtonMenuResponse>());
        }

        /// <summary>
        /// Uses the same pattern again; LoadMenus requests the list with LoadAll set.
        /// </summary>
        private Task<GetButtonMenuListResponse> GetButtonMenuList(GetButtonMenuListRequest request)
        {
            return Task.Run(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetButtonMenuList(request)) as GetButtonMenuListResponse ??
                                  ServiceHelper.PopulateNullResponse<GetButtonMenuListResponse>());
        }

        /// <summary>
        /// Runs synchronously; ShowAllParent passes it to AsyncWorker.Execute, which hands the
        /// response to a separate callback.
        /// </summary>
        private static GetParentCommoditiesResponse GetParentCommodities(GetParentCommoditiesRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetParentCommodities(request)) as GetParentCommoditiesResponse ??
                   ServiceHelper.PopulateNullResponse<GetParentCommoditiesResponse>();
        }

        /// <summary>
        /// Synchronous like GetParentCommodities and used the same way by ShowAllParentInventory.
        /// </summary>
        private static GetParentInventoryItemsResponse GetParentInventoryItems(GetParentInventoryItemsRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetParentInventoryItems(request)) as GetParentInventoryItemsResponse ??
                   ServiceHelper.PopulateNullResponse<GetParentInventoryItemsResponse>();
        }

        private Task<GetUserDefinedListValuesQuickInformationResponse> GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            return Task.Run(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse ??
                                  ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>());
        }

        /// <summary>
        /// A cancelled edit returns before anything else. Removing a button deletes SelectedAction
        /// from the grid, and saving copies the edited colors, font size and caption onto
        /// SelectedAction; both branches save.
        /// </summary>
        private void HandleEditButton(EditButtonViewModel editButtonViewModel)
        {
            if (editButtonViewModel.IsCancel) return;
            if (editButtonViewModel.IsButtonRemove)
            {
                TouchActions.Remove(SelectedAction);
                Save();
            }
            else if (editButtonViewModel.IsSaved)
            {
                SelectedAction.OverrideYardCaption = editButtonViewModel.OverrideYardCaption;
                // An Item button keeps its existing caption unless OverrideYardCaption is set, so
                // an item captioned "Latte" stays "Latte" when the override is off even if
                // "Coffee" was typed. Any other behavior always takes the typed caption.
                SelectedAction.Caption = SelectedAction.BehaviorType == TouchViewActionBehavior.Item
                    ? SelectedAction.OverrideYardCaption
                        ? editButtonViewModel.Caption
                        : SelectedAction.Caption
                    : editButtonViewModel.Caption;

                SelectedAction.ForegroundColor = editButtonViewModel.ForegroundColor;
                SelectedAction.BackgroundColor = editButtonViewModel.BackgroundColor;
                SelectedAction.FontSize = editButtonViewModel.FontSize;
                Save();
            }
            // Refills the cell left empty when a button is removed.
            AddButtonsToEmptySpaces();
        }

        /// <summary>
        /// Builds the fixed lists, the menu collection and its views, and the empty item and group
        /// collections that the loaders later fill.
        /// </summary>
        private void Initialize()
        {
            ParentImageBrush = GetBrushFromResource("ParentCommodity");
            MenuTypeList = EnumSupport.GetEnumForBinding<MenuType>();
            ModelTypeList = new ObservableCollection<string> {HOME_MENU, SUB_MENU};
            FontSizes = new ObservableCollection<int> {6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 60, 72, 84};
            SelectedGlobalFontSize = null;
            MenuLists = new ObservableCollection<MenuListViewModel>();
            // WPF keeps one default view per collection, so SelectionMenuListsView and
            // ButtonMenuListsView are the same view, and the menu-type filter and sort set here
            // apply to both.
            SelectionMenuListsView = CollectionViewSource.GetDefaultView(MenuLists);
            SelectionMenuListsView.Filter = SelectionMenuListsViewFilter;
            SelectionMenuListsView.SortDescriptions.Add(new SortDescription("MenuName", ListSortDirection.Ascending));
            ButtonMenuListsView = CollectionViewSource.GetDefaultView(MenuLists);
            Commodities = new ObservableCollection<CommodityListDataViewModel>();
            Inventories = new ObservableCollection<InventoryListDataViewModel>();
            CommodityGroups = new ObservableCollection<UserDefinedComboListViewModel>();
            InventoryGroups = new ObservableCollection<UserDefinedComboListViewModel>();
            // This subscribes to a static event while the view is open; closing the view
            // unsubscribes, so a closed designer no longer saves on a drag.
            ItemsControlDragDropDecorator.TouchActionPanelChanged += ItemsControlDragDropDecoratorOnTouchActionPanelChanged;
            Closed += (sender, args) => ItemsControlDragDropDecorator.TouchActionPanelChanged -= ItemsControlDragDropDecoratorOnTouchActionPanelChanged;
            // Starts the counter that the delayed font-size saves compare against.
            _clickCount = 0;
        }

        /// <summary>
        /// A drag can change which items are placed, so the item filter is re-run before the grid
        /// is saved.
        /// </summary>
        private void ItemsControlDragDropDecoratorOnTouchActionPanelChanged(object sender, TouchActionPanelEventArgs eventArgs)
        {
            Items?.Refresh();
            Save();
        }

        /// <summary>
        /// Remove Row and Remove Column reuse AddRow and AddColumns with -1; only the close action
        /// is added to Actions, and the rest are exposed as properties.
        /// </summary>
        private void LoadActions()
        {
            AddMenuCommand = new ViewAction("Add Menu", false, (a, o) => { AddNewMenu(); });
            DeleteMenuCommand = new ViewAction("Delete Menu", false, (a, o) => { DeleteDisclaimer(); });
            AddRowCommand = new ViewAction("Add Row", false, (a, o) => { AddRow(1); });
            RemoveRowCommand = new ViewAction("Remove Row", false, (a, o) => { AddRow(-1); });
            AddColumnCommand = new ViewAction("Add Column", false, (a, o) => { AddColumns(1); });
            RemoveColumnCommand = new ViewAction("Remove Column", false, (a, o) => { AddColumns(-1); });
            Actions.Add(new CloseCurrentViewAction(this));
            PreviewMenuCommand = new ViewAction("Preview Menu", false, (a, o) => { PreviewMenu(); });
            AddCommodityCommand = new ViewAction("Add Commodity", false, (a, o) => { AddCommodity(); });
            AddInventoryCommand = new ViewAction("Add Inventory", false, (a, o) => { AddInventory(); });

            TextSizeUpCommand = new ViewAction("Increase All Button Font Size", false, (a, o) => { TextSizeChange(1); });
            TextSizeDownCommand = new ViewAction("Decrease All Button Font Size", false, (a, o) => { TextSizeChange(-1); });
        }

        /// <summary>
        /// Fetches the menu with the current Id and rebuilds the grid from it; SetMenuButtons is
        /// also where _isLoading is cleared after a load.
        /// </summary>
        public async void LoadButtons()
        {
            var response = await GetButtonMenu(new GetButtonMenuRequest
            {
                Id = Id
            });
            if (response.Success)
                SetMenuButtons(response.Menu);
            else
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
        }

        /// <summary>
        /// The list is cleared only when the call succeeds, so a failure keeps the old entries. The
        /// "All" entry with Guid.Empty is always first and means no group in FilterCommodityList.
        /// </summary>
        private async void LoadCommodityGroupComboList()
        {
            var response = await GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
            {
                UserDefined = UserDefinedType.CommodityGroup
            });
            if (response.Success)
            {
                CommodityGroups.Clear();
                CommodityGroups.Add(new UserDefinedComboListViewModel
                {
                    Id = Guid.Empty,
                    CodeValue = string.Empty,
                    ReportDescription = "All"
                });

                foreach (var info in response.UserDefinedListValues)
                {
                    var viewModel = new UserDefinedComboListViewModel();
                    Mapper.Map(info, viewModel);
                    CommodityGroups.Add(viewModel);
                }
            }
            else
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// Builds the inventory group list with the same "All" first entry, which
        /// FilterInventoryList treats as no group.
        /// </summary>
        private async void LoadInventoryGroupComboList()
        {
            var response = await GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
            {
                UserDefined = UserDefinedType.InvenotryReportGroup
            });
            if (response.Success)
            {
                InventoryGroups.Clear();
                InventoryGroups.Add(new UserDefinedComboListViewModel
                {
                    Id = Guid.Empty,
                    CodeValue = string.Empty,
                    ReportDescription = "All"
                });

                foreach (var info in response.UserDefinedListValues)
                {
                    var viewModel = new UserDefinedComboListViewModel();
                    Mapper.Map(info, viewModel);
                    InventoryGroups.Add(viewModel);
                }
            }
            else
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// _isLoading is set before copying the menu's fields so that the ModelType and ModelName
        /// setters do not save it back; SetMenuButtons clears the flag once the buttons have
        /// arrived.
        /// </summary>
        private void LoadMenu()
        {
            if (SelectedMenu == null)
                return;
            _isLoading = true;
            Id = SelectedMenu.Id;
            ModelType = SelectedMenu.Type;
            ModelName = SelectedMenu.Name;
            Rows = SelectedMenu.Rows;
            Columns = SelectedMenu.Columns;
            LoadButtons();
        }

        /// <summary>
        /// Replaces the menu list with the service's menus ordered by Description, then tries to
        /// select the menu whose Id equals the current Id.
        /// </summary>
        public async void LoadMenus()
        {
            var response = await GetButtonMenuList(new GetButtonMenuListRequest
            {
                LoadAll = true
            });
            if (response.Success)
            {
                MenuLists.Clear();
                foreach (var info in response.Menus.OrderBy(n => n.Description))
                {
                    var viewModel = new MenuListViewModel
                    {
                        Id = info.Id,
                        Name = info.Description,
                        Type = info.Type,
                        MenuType = info.MenuType,
                        CommodityIds = info.CommodityIds,
                        InventoryIds = info.InventoryIds,
                        Rows = info.Rows,
                        Columns = info.Columns
                    };
                    MenuLists.Add(viewModel);
                }
                SelectionMenuListsView.Refresh();
                ButtonMenuListsView.Refresh();

                // After a Save this reselects the saved menu, and the SelectedMenu setter reloads
                // its buttons from the service. When nothing matches, as for a new menu not yet
                // saved, SelectedMenu becomes null and the grid stays as it is.
                if (SelectionMenuListsView != null && SelectionMenuListsView.Cast<MenuListViewModel>().Any())
                    SelectedMenu = SelectionMenuListsView.Cast<MenuListViewModel>().FirstOrDefault(x => x.Id == Id);
            }
            else
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// Preview works only on a menu selected from the list; it also refuses one whose Id is
        /// Guid.Empty, and passes the current menu type along with the Id.
        /// </summary>
        private void PreviewMenu()
        {
            if (SelectedMenu == null || SelectedMenu.Id == Guid.Empty)
            {
                Helpers.StatusMessageHelper.Show("Select a menu to preview", ApplicationStatus.Warning);

                return;
            }

            Controller.Action("ButtonMaker", "PreviewMenu", new {MenuId = SelectedMenu.Id, MenuType = (MenuType) SelectedMenuType});
        }

        public async void Save()
        {
            // Restarts the counter that SetGlobalFontSize and TextSizeChange compare after their
            // delay, before any of the early returns below.
            _clickCount = 0;

            if (_isLoading)
                return;

            // An empty name stops the save with an error, so clearing the name in the view stores
            // nothing.
            if (string.IsNullOrEmpty(ModelName))
            {
                Helpers.MessageBoxHelper.ShowError("Please set a name for the menu and try again.", "Name Not Set");

                return;
            }

            var menuInformation = new MenuInformation
            {
                Id = Id,
                Rows = Rows,
                Columns = Columns,
                MenuType = SelectedMenuType,
                Type = ModelType,
                Name = ModelName
            };

            foreach (var touchAction in TouchActions)
            {
                // Blank cells are not sent, because AddButtonsToEmptySpaces creates them again
                // whenever a grid is loaded.
                if (touchAction.BehaviorType == TouchViewActionBehavior.Blank) continue;
                var mappingOptions = new MappingOptions();
                mappingOptions.ExcludedFields.Add("Id");
                var buttonInfo = new MenuButtonInformation();
                Mapper.Map(touchAction, buttonInfo, mappingOptions);
                buttonInfo.Id = touchAction.Id;
                menuInformation.Buttons.Add(buttonInfo);
            }

            var response = await SaveButtonMenu(new SaveButtonMenuRequest
            {
                Menu = menuInformation
            });
            // Reloading the list makes LoadMenus reselect this menu by Id and reload its buttons
            // from the service.
            if (response.Success)
                LoadMenus();
            else
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
        }

        private Task<SaveButtonMenuResponse> SaveButtonMenu(SaveButtonMenuRequest request)
        {
            return Task.Run(() => new ServiceHelper().Call<IBackOfficeService>(service => service.SaveButtonMenu(request)) as SaveButtonMenuResponse ??
                                  ServiceHelper.PopulateNullResponse<SaveButtonMenuResponse>());
        }

        /// <summary>
        /// Keeps only menus whose MenuType equals SelectedMenuType; since the view is shared, this
        /// also applies through ButtonMenuListsView.
        /// </summary>
        private bool SelectionMenuListsViewFilter(object obj)
        {
            var menu = obj as MenuListViewModel;
            if (menu == null) return false;
            if (SelectedMenuType != menu.MenuType) return false;
            return true;
        }

        /// <summary>
        /// Counts font-size changes; a delayed save runs only if no other change or Save has
        /// altered the count during its wait.
        /// </summary>
        private int _clickCount;

        /// <summary>
        /// While true, Save returns without calling the service and SetGlobalFontSize returns at
        /// once.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Sets every non-blank button to SelectedGlobalFontSize, clamped to 6 through 84, and
        /// saves once the changes stop. Three quick calls store counts 1, 2 and 3; after the 675 ms
        /// wait only the call that stored 3 still matches _clickCount and saves.
        /// </summary>
        private async void SetGlobalFontSize()
        {
            if (SelectedGlobalFontSize == null || _isLoading)
                return;
            _clickCount++;
            int currentClickCount = _clickCount;
            var buttons = TouchActions.Where(x => x.BehaviorType != TouchViewActionBehavior.Blank).ToList();
            if (!buttons.Any())
                return;
            foreach (var touchViewAction in buttons)
            {
                touchViewAction.FontSize = (int) SelectedGlobalFontSize;
                // If the global size is 5, each button and the selection become 6. _isLoading is
                // set around the assignment so that the setter's nested call to this method
                // returns at once instead of starting another change.
                if (touchViewAction.FontSize <= 6)
                {
                    _isLoading = true;
                    SelectedGlobalFontSize = 6;
                    touchViewAction.FontSize = 6;
                    _isLoading = false;
                }
                // A request of 85, for example from TextSizeChange adding 1 to 84, is brought back
                // to 84 for the button and the selection.
                if (touchViewAction.FontSize >= 84)
                {
                    _isLoading = true;
                    SelectedGlobalFontSize = 84;
                    touchViewAction.FontSize = 84;
                    _isLoading = false;
                }
            }
            await Task.Delay(675);

            if (currentClickCount == _clickCount)
                Save();
        }

        /// <summary>
        /// Rebuilds the grid from the loaded menu. The global size selection shows a size only when
        /// all non-blank buttons share one: sizes 14, 14 and 14 give 14, while 14 and 18, or no
        /// buttons at all, give null.
        /// </summary>
        private void SetMenuButtons(MenuInformation menuInformation)
        {
            //Populate the buttons
            TouchActions.Clear();
            foreach (var info in menuInformation.Buttons)
            {
                var newAction = new TouchViewAction(info.Caption, TouchActionButtonClicked);
                Mapper.Map(info, newAction);
                TouchActions.Add(newAction);
            }
            AddButtonsToEmptySpaces();
            var list = TouchActions.Where(x => x.BehaviorType != TouchViewActionBehavior.Blank).Select(x => x.FontSize).Distinct().ToList();
            if (list.Count() == 1)
            {
                var action = TouchActions.FirstOrDefault(x => x.BehaviorType != TouchViewActionBehavior.Blank);
                SelectedGlobalFontSize = action.FontSize;
            }
            else
                SelectedGlobalFontSize = null;

            // The flag is cleared only after SelectedGlobalFontSize has been set, so that
            // assignment does not start a font-size save of the menu just loaded.
            _isLoading = false;
            Items?.Refresh();
        }

        /// <summary>
        /// Commodities is emptied at once and refilled in the callback when the service answers, so
        /// the list is empty while loading and stays empty if the call fails.
        /// </summary>
        private void ShowAllParent()
        {
            Commodities.Clear();

            AsyncWorker.Execute(() => GetParentCommodities(new GetParentCommoditiesRequest
            {
                CurrentUserId = FenlaRaPrincipal.CurrentUserId
            }), response =>
            {
                if (response.Success)
                {
                    foreach (var info in response.Commodities)
                    {
                        var viewModel = new CommodityListDataViewModel();
                        Mapper.Map(info, viewModel);
                        viewModel.Yard = info.Name;
                        Commodities.Add(viewModel);
                        // BrushConverter parses the stored color strings into brushes for the item
                        // tiles.
                        viewModel.Foreground = (SolidColorBrush) new BrushConverter().ConvertFromString(info.ForegroundColor);
                        viewModel.TileBackgroundBrush = (SolidColorBrush) new BrushConverter().ConvertFromString(info.BackgroundColor);
                        // Only parent commodities get the parent image and the disabled label
                        // added to their description.
                        if (info.IsParentItem)
                        {
                            viewModel.ParentImage = ParentImageBrush;
                            if (info.IsDisabled)
                                viewModel.PrintDescription = viewModel.PrintDescription + $" - {Helper.GetTextOptionsText(TextBindingName.ButtonMakerDisabledLabel)}";
                        }
                    }
                    // Replacing Items with the commodity view and raising the change is how the
                    // list switches between commodities and inventory; the filter must be attached
                    // to the new view before its first refresh.
                    Items = CollectionViewSource.GetDefaultView(Commodities);
                    Items.Filter = FilterCommodityList;
                    Items.Refresh();
                    NotifyChanged(nameof(Items));
                }
                else
                {
                    Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Loads parent inventory items in the same way as ShowAllParent, then points Items at the
        /// inventory view with FilterInventoryList.
        /// </summary>
        private void ShowAllParentInventory()
        {
            Inventories.Clear();

            AsyncWorker.Execute(() => GetParentInventoryItems(new GetParentInventoryItemsRequest()), response =>
            {
                if (response.Success)
                {
                    foreach (var info in response.ParentInventoryList)
                    {
                        var viewModel = new InventoryListDataViewModel();
                        Mapper.Map(info, viewModel);
                        viewModel.Foreground = (SolidColorBrush) new BrushConverter().ConvertFromString(info.ForegroundColor);
                        viewModel.TileBackgroundBrush = (SolidColorBrush) new BrushConverter().ConvertFromString(info.BackgroundColor);
                        // IsParentItem is read from the view model after mapping, so it reflects
                        // the mapped value.
                        viewModel.ParentImage = viewModel.IsParentItem ? ParentImageBrush : null;
                        // Unlike commodities, every disabled inventory item gets the disabled
                        // label, whether or not it is a parent.
                        if (info.IsDisabled)
                            viewModel.PrintDescription = viewModel.PrintDescription + $" - {Helper.GetTextOptionsText(TextBindingName.ButtonMakerDisabledLabel)}";
                        Inventories.Add(viewModel);
                    }

                    Items = CollectionViewSource.GetDefaultView(Inventories);
                    Items.Filter = FilterInventoryList;
                    Items.Refresh();
                    NotifyChanged(nameof(Items));
                }
                else
                {
                    Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// With a common size selected, the size is stepped through the selection. Otherwise each
        /// button moves by amount and is clamped to 6 through 84, so sizes 10 and 84 with +1 become
        /// 11 and 84, and the save is delayed as in SetGlobalFontSize.
        /// </summary>
        private async void TextSizeChange(int amount)
        {
            if (SelectedGlobalFontSize != null)
            {
                // The setter already calls SetGlobalFontSize; the explicit call below raises the
                // counter again, so only this later call's delayed save can match.
                SelectedGlobalFontSize = SelectedGlobalFontSize + amount;
                SetGlobalFontSize();
                return;
            }
            _clickCount++;
            int currentClickCount = _clickCount;
            var buttons = TouchActions.Where(x => x.BehaviorType != TouchViewActionBehavior.Blank).ToList();
            if (!buttons.Any())
                return;
            foreach (var touchViewAction in buttons)
            {
                touchViewAction.FontSize += amount;
                if (touchViewAction.FontSize <= 6)
                    touchViewAction.FontSize = 6;
                if (touchViewAction.FontSize >= 84)
                    touchViewAction.FontSize = 84;
            }

            await Task.Delay(675);
            if (currentClickCount == _clickCount)
                Save();
        }

        /// <summary>
        /// Opens the edit view for a real button and applies the result when the view closes; blank
        /// cells and null do nothing, so empty cells cannot be edited.
        /// </summary>
        public void TouchActionButtonClicked(TouchViewAction action)
        {
            if (action == null || action.BehaviorType == TouchViewActionBehavior.Blank)
                return;

            SelectedAction = action;

            var editButtonViewModel = new EditButtonViewModel(SelectedAction);

            var resultEventSinks = new ViewResultEventSinks();
            resultEventSinks.ViewClosed += (s,
                a) =>
            {
                // Nothing is applied when the view closes without a result model or when
                // SelectedAction has been cleared in the meantime.
                if (a == null || a.ViewResult?.Model == null || SelectedAction == null)
                    return;
                if (a.ViewResult.Model is EditButtonViewModel
                    editedButton)
                {
                    HandleEditButton(editedButton);
                }
            };
            Controller.Action("ButtonMaker", "EditButton", new {EditButtonViewModel = editButtonViewModel}, resultEventSinks);
        }

        #endregion  Private Methods
    }
}
