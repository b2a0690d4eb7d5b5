/*
 * Lets the user pick button menus of one menu type from a searchable list and collect them in
 * SelectedMenu. The constructor starts an asynchronous load of all menus of that type into Menus,
 * which the list binds to through a CollectionViewSource. When report parameter options are passed
 * in, a second asynchronous load fetches menus by their Guid values, adds any missing ones and
 * then preselects them. Both loads append to the shared Menus collection and skip Ids already
 * present. Done sets Success before closing the view, so a caller can tell it apart from Cancel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared {
	public class MenuLookupViewModel : ViewModel, IViewModelExtended {
		private readonly MenuType _menuType;
		private CollectionViewSource _MenusListView;
		private bool _searchButtonIsEnabled;
		private bool _showProgress;

		private readonly object _listLock = new object();
		private string _searchString = string.Empty;
		private ObservableCollection<MenuListDataViewModel> _selectedMenu = new ObservableCollection<MenuListDataViewModel>();

		/// <summary>
		/// ShowAllMenus runs first because it creates MenusListView, which the Search and Clear
		/// actions read; the preselection load runs last.
		/// </summary>
		public MenuLookupViewModel(MenuType menuType, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null) {
			AvailableOptions = availableOptions;
			_menuType = menuType;
			Menus = new ObservableCollection<MenuListDataViewModel>();

			ShowAllMenus();

			Actions.Add(new ViewAction("Select All", execute: delegate {
				SelectAllMenus();
			}, brushResourceKey: "CODE.Framework-Icon-SelectAll"));

			Actions.Add(new ViewAction("Done", execute: delegate {
				OnDone();
			}));

			Actions.Add(new ViewAction("Cancel", execute: delegate {
				this.Cancel();
			}));

			// The filter reads SearchString each time an item is tested, so the typed text only
			// takes effect when Search or Clear assigns the filter again.
			SearchCommand = new ViewAction("Search", execute: delegate {
				MenusListView.View.Filter = IsValueId;
			});

			ClearFilterAction = new ViewAction("Clear", execute: (action, o) => ClearFilter());
			RemoveSelectedTypeCommand = new ViewAction("Remove Selected", execute: (action, o) => RemoveSelectedType());

			LoadSelectedMenus();
		}

		public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

		public ViewAction ClearFilterAction { get; set; }

		public ObservableCollection<MenuListDataViewModel> Menus { get; set; }

		public CollectionViewSource MenusListView {
			get { return _MenusListView; }
			set {
				_MenusListView = value;
				NotifyChanged("MenusListView");
			}
		}

		public Visibility ProgressVisibility {
			get {
				if (!ShowProgress)
					return Visibility.Collapsed;

				return Visibility.Visible;
			}
		}

		public ViewAction RemoveSelectedTypeCommand { get; set; }

		public bool SearchButtonIsEnabled {
			get { return _searchButtonIsEnabled; }
			set {
				_searchButtonIsEnabled = value;
				NotifyChanged("SearchButtonIsEnabled");
			}
		}

		public string SearchButtonToolTip {
			get {
				return "Please enter a value in the SearchBox \n to activate button";
			}
		}

		public ViewAction SearchCommand { get; set; }

		public string SearchString {
			get { return _searchString; }
			set {
				// Leading and trailing spaces don't count: " a " trims to one character and
				// disables Search, while "ab" enables it.
				if (value.Trim().Length < 2)
					SearchButtonIsEnabled = false;
				else
					SearchButtonIsEnabled = true;
				_searchString = value;
				NotifyChanged("SearchString");
			}
		}

		public ViewAction SelectCommand { get; set; }

		public ObservableCollection<MenuListDataViewModel> SelectedMenu {
			get { return _selectedMenu; }
			set { _selectedMenu = value; }
		}

		/// <summary>
		/// ProgressVisibility has no field of its own, so its change is raised here too.
		/// </summary>
		public bool ShowProgress {
			get { return _showProgress; }
			set {
				_showProgress = value;
				NotifyChanged("ShowProgress");
				NotifyChanged("ProgressVisibility");
			}
		}

		public bool Success { get; set; }
		public bool IsCancel { get; set; }

		/// <summary>
		/// A null or wrongly typed reply is replaced by PopulateNullResponse, so the callbacks can
		/// read Success without a null check.
		/// </summary>
		private static GetButtonMenuListResponse GetButtonMenuList(GetButtonMenuListRequest request) {
			var service = new ServiceHelper();
			var response = service.Call<IBackOfficeService>(p => p.GetButtonMenuList(request)) as GetButtonMenuListResponse;
			if (response == null)
				response = ServiceHelper.PopulateNullResponse<GetButtonMenuListResponse>();
			return response;
		}

		private static GetButtonMenuListByIdsResponse GetButtonMenuListByIds(GetButtonMenuListByIdsRequest request) {
			var service = new ServiceHelper();
			var response = service.Call<IBackOfficeService>(p => p.GetButtonMenuListByIds(request)) as GetButtonMenuListByIdsResponse;
			if (response == null)
				response = FenlaRa.Client.BackOffice.Wpf.Classes.ServiceHelper.PopulateNullResponse<GetButtonMenuListByIdsResponse>();
			return response;
		}

		private void ClearFilter() {
			SearchString = string.Empty;
			MenusListView.View.Filter = IsValueId;
		}

		/// <summary>
		/// Matching ignores case: Text1 "Lunch Menu" with SearchString "LUN" matches. An empty
		/// SearchString matches every item, which is how ClearFilter shows the full list. Items
		/// that aren't a StandardViewModel are hidden.
		/// </summary>
		private bool IsValueId(object obj) {
			var txtMenu = obj as StandardViewModel;
			if (txtMenu == null) return false;
			if (txtMenu.Text1.ToLower().Contains(SearchString.ToLower()))
				return true;
			return false;
		}

		/// <summary>
		/// Runs only when options were given; the callback shows the failure and stops, or adds the
		/// returned menus and then selects them.
		/// </summary>
		private void LoadSelectedMenus() {
			if (AvailableOptions != null && AvailableOptions.Any()) {
				AsyncWorker.Execute(() => GetButtonMenuListByIds(new GetButtonMenuListByIdsRequest { Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList() }), response => {
					if (!response.Success) {
						MessageBoxHelper.ShowError(response.FailureInformation);
						return;
					}

					foreach (var sourceMenu in response.ButtonMenusListInformation) {
						lock (_listLock) {
							// This Id check and the one in ShowAllMenus keep a menu returned by
							// both loads from appearing twice.
							if (Menus.All(m => m.Id != sourceMenu.Id))
								Menus.Add(new MenuListDataViewModel {Id = sourceMenu.Id, MenuName = sourceMenu.Description});
						}
					}

					SelectMenusFromAvailableOptions();
				}, this);
			}
		}

		private void OnDone() {
			Success = true;
			Controller.CloseViewForModel(this);
		}

		private void RemoveSelectedType() {
			// Walking from the end means RemoveAt never shifts an item that hasn't been checked
			// yet.
			for (var i = SelectedMenu.Count - 1; i >= 0; i--) {
				if (SelectedMenu[i].IsMenuSelectedForDeletion)
					SelectedMenu.RemoveAt(i);
			}
		}

		/// <summary>
		/// SelectedMenu receives the same instances held in Menus, not copies.
		/// </summary>
		private void SelectAllMenus() {
			// Adds every menu not already selected, matched by Id.
			foreach (var menu in Menus)
				if (SelectedMenu.All(s => s.Id != menu.Id))
					SelectedMenu.Add(menu);
		}

		private void SelectMenusFromAvailableOptions() {
			if (AvailableOptions != null && AvailableOptions.Any()) {
				foreach (var availableOption in AvailableOptions) {
					// An option is added only if its menu has been loaded and isn't already
					// selected, so unknown Guid values are ignored.
					var canBeSelected = Menus.Any(c => c.Id == availableOption.GuidValue);
					var selected = SelectedMenu.Any(c => c.Id == availableOption.GuidValue);
					if (canBeSelected && !selected)
						SelectedMenu.Add(Menus.FirstOrDefault(c => c.Id == availableOption.GuidValue));
				}
			}
		}

		private void ShowAllMenus() {
			Menus.Clear();

			AsyncWorker.Execute(() => GetButtonMenuList(new GetButtonMenuListRequest {MenuType = _menuType}), response => {
				if (response.Success) {
					foreach (var menu in response.Menus) {
						lock (_listLock) {
							if (Menus.All(m => m.Id != menu.Id))
								Menus.Add(new MenuListDataViewModel {Id = menu.Id, MenuName = menu.Description});
						}
					}
				} else
					MessageBoxHelper.ShowError(response.FailureInformation);
			}, this);

			// The view is created before the reply arrives; since Menus is an
			// ObservableCollection, items added later in the callback still appear in the list.
			MenusListView = new CollectionViewSource { Source = Menus };
		}
	}
}
