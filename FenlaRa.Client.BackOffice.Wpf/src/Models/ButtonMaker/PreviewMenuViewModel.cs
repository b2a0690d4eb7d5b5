/*
 * Previews touch-button menus by loading the member yards and the menus from the back-office
 * service, filtering the menus by the selected menu type and filling TouchActions with the buttons
 * of the current menu for the selected yard. Buttons that carry a GoToMenuId open that menu and
 * push the current id onto a stack, which Back pops and Home or a new menu or yard selection
 * resets. Yards and menus load asynchronously and independently. LoadButtons shows nothing until a
 * yard is selected, so whichever of the two loads completes last brings up the visible buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ButtonMaker {
  public class PreviewMenuViewModel : TouchActionViewModel {
    private int _columns;
    private Guid? _currentMenuId;
    private ObservableCollection<MenuListViewModel> _menuList;
    private Stack<Guid> _previousMenuIds;
    private int _rows;
    private TouchViewAction _selectedAction;
    private MenuListViewModel _selectedMenu;
    private int _selectedMenuType;
    private YardListDataViewModel _selectedYard;
    private ObservableCollection<YardListDataViewModel> _yards;

    public PreviewMenuViewModel(Guid menuId, MenuType menuType) {
      // This runs before InitializeData, while MenuListView is still null, so the setter picks a
      // null SelectedMenu. That assignment creates the _previousMenuIds stack, which
      // RefreshActions in LoadActions needs, because LoadYards and LoadMenus return at their first
      // await without touching it.
      SelectedMenuType = (int)menuType;
      InitializeData();
      LoadYards();
      LoadMenus(menuId);
      LoadActions();
    }

    public int Columns {
      get {
        return _columns;
      }
      set {
        // A value below 1 is clamped, so a menu reporting 0 columns still gets a grid one column
        // wide.
        if (value < 1) {
          value = 1;
        }
        _columns = value;
        NotifyChanged(() => Columns);
      }
    }

    public ObservableCollection<MenuListViewModel> MenuList {
      get {
        return _menuList;
      }
      set {
        _menuList = value;
        NotifyChanged(() => MenuList);
      }
    }

    public ICollectionView MenuListView { get; set; }
    public List<EnumsForBinding<MenuType>> MenuTypeList { get; private set; }
    public ViewAction HomeCommand { get; set; }

    public int Rows {
      get {
        return _rows;
      }
      set {
        if (value < 1) {
          value = 1;
        }
        _rows = value;
        NotifyChanged(() => Rows);
      }
    }

    public TouchViewAction SelectedAction {
      get {
        return _selectedAction;
      }
      set {
        _selectedAction = value;
        NotifyChanged(() => SelectedAction);
      }
    }

    public MenuListViewModel SelectedMenu {
      get {
        return _selectedMenu;
      }
      set {
        _selectedMenu = value;
        NotifyChanged(() => SelectedMenu);

        // Choosing a menu discards the navigation history, and the new menu becomes the root that
        // Home returns to.
        _currentMenuId = SelectedMenu?.Id;
        _previousMenuIds = new Stack<Guid>();
        if (_currentMenuId.HasValue) {
          LoadButtons(_currentMenuId.Value);
        }
      }
    }

    public int SelectedMenuType {
      get {
        return _selectedMenuType;
      }
      set {
        _selectedMenuType = value;
        NotifyChanged(() => SelectedMenuType);

        // Refresh reapplies MenuListViewFilter for the new type. The first visible menu in name
        // order then becomes selected, or null if no menu of that type exists.
        MenuListView?.Refresh();
        SelectedMenu = MenuListView?.Cast<MenuListViewModel>().FirstOrDefault();
      }
    }

    public YardListDataViewModel SelectedYard {
      get {
        return _selectedYard;
      }
      set {
        _selectedYard = value;
        NotifyChanged(() => SelectedYard);

        // The buttons reload from the selected menu's root, not from _currentMenuId, so switching
        // yards leaves any submenu.
        _currentMenuId = SelectedMenu?.Id;
        _previousMenuIds = new Stack<Guid>();
        if (_currentMenuId.HasValue) {
          LoadButtons(_currentMenuId.Value);
        }
      }
    }

    public string ViewTitle {
      get {
        return "Preview Menu";
      }
    }

    public ObservableCollection<YardListDataViewModel> Yards {
      get {
        return _yards;
      }
      set {
        _yards = value;
        NotifyChanged(() => Yards);
      }
    }

    /// <summary>
    /// Pads the Rows by Columns grid with placeholder NoAction buttons. For example, a 2 by 3 menu
    /// with 4 defined buttons gets 2 placeholders in its unoccupied cells. The Any check scans all
    /// of TouchActions for each cell.
    /// </summary>
    private void AddButtonsToEmptySpaces() {
      var rows = Rows;
      var columns = Columns;
      for (var rowCount = 0; rowCount < rows; rowCount++) {
        for (var columnCount = 0; columnCount < columns; columnCount++) {
          if (!TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount)) {
            TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked) {
              Row = rowCount,
              Column = columnCount,
              BehaviorType = TouchViewActionBehavior.NoAction,
              BackgroundColor = Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString(),
              MenuId = _currentMenuId ?? Guid.Empty
            });
          }
        }
      }
      NotifyChanged(() => TouchActions);
    }

    /// <summary>
    /// Runs synchronously inside AsyncWorker's background delegate. A null or mistyped service
    /// result is replaced by a populated null response, so callers can check Success without a null
    /// test.
    /// </summary>
    private static GetButtonMenuByYardResponse GetButtonMenuByYard(GetButtonMenuByYardRequest request) {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetButtonMenuByYard(request)) as GetButtonMenuByYardResponse;
      if (response == null) {
        response = ServiceHelper.PopulateNullResponse<GetButtonMenuByYardResponse>();
      }
      return response;
    }

    /// <summary>
    /// Wraps the synchronous service call in Task.Run so LoadMenus can await it off the UI thread,
    /// with the same null-response fallback.
    /// </summary>
    private Task<GetButtonMenuListResponse> GetButtonMenuList(GetButtonMenuListRequest request) {
      return Task.Run(() => {
                        var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetButtonMenuList(request)) as GetButtonMenuListResponse;
                        if (response == null) {
                          response = ServiceHelper.PopulateNullResponse<GetButtonMenuListResponse>();
                        }
                        return response;
                      });
    }

    private Task<GetYardListResponse> GetYardList(GetYardListRequest request) {
      return Task.Run(() => {
                        var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardList(request)) as GetYardListResponse;
                        if (response == null) {
                          response = ServiceHelper.PopulateNullResponse<GetYardListResponse>();
                        }
                        return response;
                      });
    }

    private void InitializeData() {
      MenuTypeList = EnumSupport.GetEnumForBinding<MenuType>();
      MenuList = new ObservableCollection<MenuListViewModel>();
      Yards = new ObservableCollection<YardListDataViewModel>();

      // The default view wraps MenuList, so the filter and the sort apply to whatever binds to
      // MenuListView, while MenuList itself stays in description order.
      MenuListView = CollectionViewSource.GetDefaultView(MenuList);
      MenuListView.Filter = MenuListViewFilter;
      MenuListView.SortDescriptions.Add(new SortDescription("MenuName", ListSortDirection.Ascending));
    }

    private void LoadActions() {
      BackCommand = new ViewAction("Back", action: (a, o) => GoBack());
      HomeCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Home), action: (a, o) => GoHome());
      RefreshActions();
    }

    /// <summary>
    /// The action list is rebuilt after each successful button load, so Back appears only while
    /// there is a menu to return to.
    /// </summary>
    private void RefreshActions() {
      Actions.Clear();
      if (_previousMenuIds.Any()) {
        Actions.Add(BackCommand);
      }
      Actions.Add(HomeCommand);
      Actions.Add(new CloseCurrentViewAction(this));
    }

    /// <summary>
    /// A button without GoToMenuId is only recorded as SelectedAction. A navigating button pushes
    /// the current menu id, when there is one, before loading its target.
    /// </summary>
    public void TouchActionButtonClicked(TouchViewAction action) {
      SelectedAction = action;
      if (!SelectedAction.GoToMenuId.HasValue) {
        return;
      }
      if (_currentMenuId.HasValue) {
        _previousMenuIds.Push(_currentMenuId.Value);
      }
      _currentMenuId = SelectedAction.GoToMenuId.Value;
      LoadButtons(SelectedAction.GoToMenuId.Value);
    }

    public ViewAction BackCommand { get; set; }

    /// <summary>
    /// With an empty history nothing happens. Otherwise the popped id becomes current and its
    /// buttons reload, but the actions are only refreshed once that load succeeds.
    /// </summary>
    private void GoBack() {
      if (_previousMenuIds.Any()) {
        _currentMenuId = _previousMenuIds.Pop();
        LoadButtons(_currentMenuId.Value);
      }
    }

    /// <summary>
    /// TouchActions is cleared at once, even when no yard is selected, which leaves an empty grid.
    /// The service call runs in the first delegate and the result is handled in the second.
    /// </summary>
    public void LoadButtons(Guid menuId) {
      TouchActions.Clear();
      if (SelectedYard == null) {
        return;
      }
      AsyncWorker.Execute(
        () => {
          var request = new GetButtonMenuByYardRequest {
            MenuId = menuId,
            YardId = SelectedYard.Id
          };
          return GetButtonMenuByYard(request);
        },
        (response) => {
          if (response.Success) {
            // Rows and Columns must be set before AddButtonsToEmptySpaces, which reads them to
            // size the padding.
            Rows = response.Menu.Rows;
            Columns = response.Menu.Columns;
            foreach (var button in response.Menu.Buttons) {
              var newButton = new TouchViewAction(button.Caption, TouchActionButtonClicked);
              Mapper.Map(button, newButton);
              TouchActions.Add(newButton);
            }

            AddButtonsToEmptySpaces();
            RefreshActions();
            return;
          }
          Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
        },
        this);
    }

    /// <summary>
    /// The list is cleared again after the await, so it holds only this response's menus.
    /// SelectedMenu is matched by menuId directly rather than through the type filter. If no menu
    /// matches, it becomes null and no buttons load.
    /// </summary>
    private async void LoadMenus(Guid? menuId = null) {
      MenuList.Clear();
      var response = await GetButtonMenuList(new GetButtonMenuListRequest {
        LoadAll = true
      });
      if (response.Success) {
        MenuList.Clear();
        foreach (var menu in response.Menus.OrderBy(n => n.Description)) {
          var newMenu = new MenuListViewModel {
            Id = menu.Id,
            Name = menu.Description,
            Type = menu.Type,
            MenuType = menu.MenuType,
            CommodityIds = menu.CommodityIds,
            InventoryIds = menu.InventoryIds,
            Rows = menu.Rows,
            Columns = menu.Columns
          };
          MenuList.Add(newMenu);
        }
        MenuListView?.Refresh();
        SelectedMenu = MenuList.FirstOrDefault(x => x.Id == menuId);
      }
      else {
        Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
      }
    }

    /// <summary>
    /// Only enabled member yards are listed. The default is the yard matching YardOptions.YardId,
    /// and if none matches SelectedYard stays null, so LoadButtons shows an empty grid.
    /// </summary>
    private async void LoadYards() {
      Yards.Clear();
      var response = await GetYardList(new GetYardListRequest {
        MemberYardsOnly = true
      });
      if (response.Success) {
        foreach (var yard in response.Yards.Where(y => !y.IsDisabled)) {
          var yardData = new YardListDataViewModel();
          Mapper.Map(yard, yardData);
          Yards.Add(yardData);
        }
        SelectedYard = Yards.FirstOrDefault(yard => yard.Id == YardOptions.YardId);
      }
      else {
        Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
      }
    }

    /// <summary>
    /// Items that are not MenuListViewModel are hidden, as are menus whose MenuType differs from
    /// SelectedMenuType.
    /// </summary>
    private bool MenuListViewFilter(object obj) {
      var menu = obj as MenuListViewModel;
      if (menu == null) {
        return false;
      }
      if (SelectedMenuType != menu.MenuType) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Home reloads the selected menu and clears the back history, but only when that menu has a
    /// non-empty id.
    /// </summary>
    private void GoHome() {
      if (SelectedMenu != null && SelectedMenu.Id != Guid.Empty) {
        _currentMenuId = SelectedMenu.Id;
        _previousMenuIds = new Stack<Guid>();
        LoadButtons(SelectedMenu.Id);
      }
    }
  }
}
