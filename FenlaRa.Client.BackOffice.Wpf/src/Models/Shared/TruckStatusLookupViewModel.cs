/*
 * Drives a lookup dialog where the user picks truck statuses from the list returned by the
 * back-office service, filters that list by text and builds a selection. Construction starts an
 * async load of every status and, when options are passed in, a second async load of those
 * statuses by Id whose result also preselects them. Both loads add into TruckStatuses under one
 * lock with an Id check. The bound CollectionViewSource wraps that same collection, and the
 * selection list holds references to its items.
 */
#region
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class TruckStatusLookupViewModel : ViewModel, IViewModelExtended
	{
		/// <summary>
		/// Shared by both load callbacks so that the Id check and the Add happen as one step.
		/// </summary>
		private readonly object _listLock = new object();

		private CollectionViewSource _inventoryGroupListView;

		private string _searchString = string.Empty;

		private bool _searchButtonIsEnabled;

		/// <summary>
		/// Starts as an empty collection, so the select methods can add to it before any caller
		/// assigns one.
		/// </summary>
		private ObservableCollection<UserDefinedValuesDataModel> _selectedTruckStatuses = new ObservableCollection<UserDefinedValuesDataModel>();

		private bool _showProgress;

		public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }
		public ViewAction ClearFilterAction { get; set; }

		public CollectionViewSource TruckStatusListView
		{
			get { return _inventoryGroupListView; }
			set
			{
				_inventoryGroupListView = value;
				NotifyChanged("TruckStatusListView");
			}
		}

		public ObservableCollection<UserDefinedValuesDataModel> TruckStatuses { get; set; }
		public System.Windows.Visibility ProgressVisibility
		{
			get
			{
				return ShowProgress 
					? System.Windows.Visibility.Visible 
					: System.Windows.Visibility.Collapsed;
			}
		}

		public ViewAction RemoveSelectedTypeCommand { get; set; }
		public bool SearchButtonIsEnabled
		{
			get { return _searchButtonIsEnabled; }
			set
			{
				_searchButtonIsEnabled = value;
				NotifyChanged("SearchButtonIsEnabled");
			}
		}
		/// <summary>
		/// The text is looked up by binding code; First throws when TextList has no matching entry,
		/// and ViewTitle works the same way.
		/// </summary>
		public string SearchButtonToolTip
		{
			get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ApplySearchAsYouType).Text; }
		}
		public ViewAction SearchCommand { get; set; }
		/// <summary>
		/// Both branches store the value and notify; only the button state differs. A trimmed
		/// length under 2 disables search: " a " trims to "a" (length 1) and disables it, while
		/// "ab" enables it.
		/// </summary>
		public string SearchString
		{
			get
			{
				return _searchString;
			}
			set
			{
				if (value.Trim().Length < 2)
				{
					SearchButtonIsEnabled = false;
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
		public ViewAction SelectCommand { get; set; }

		public ObservableCollection<UserDefinedValuesDataModel> SelectedTruckStatuses
		{
			get { return _selectedTruckStatuses; }
			set { _selectedTruckStatuses = value; }
		}

		/// <summary>
		/// Also raises ProgressVisibility, because that property is computed from this flag and has
		/// no setter of its own.
		/// </summary>
		public bool ShowProgress
		{
			get
			{
				return _showProgress;
			}
			set
			{
				_showProgress = value;
				NotifyChanged("ShowProgress");
				NotifyChanged("ProgressVisibility");
			}
		}
		public bool Success { get; set; }
		public string ViewTitle
		{
			get
			{
				return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Classification).Text;
			}
		}	

		public bool IsCancel { get; set; }
		/// <summary>
		/// TruckStatuses must exist before ShowAllTruckStatuses clears and fills it and creates the
		/// view that SearchCommand's lambda reads. The by-id load starts last.
		/// </summary>
		public TruckStatusLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
		{
			AvailableOptions = availableOptions;
			TruckStatuses = new ObservableCollection<UserDefinedValuesDataModel>();
			ShowAllTruckStatuses();
			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text, false, (action, o) => SelectAllTruckStatuses(), icon: "CODE.Framework-Icon-SelectAll"));
			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Done).Text, false, (action, o) => OnDone()));
			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (action, o) => ViewModelExtensions.Cancel(this, null)));
			// Assigning Filter on each run makes the view re-evaluate its items against the
			// current SearchString.
			SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text,
				false,
				(a, o) => TruckStatusListView.View.Filter = IsValueId);

			ClearFilterAction = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearFilter).Text,
				false,
				(action, o) => ClearFilter());

			RemoveSelectedTypeCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveSelected).Text,
				false,
				(action, o) => RemoveSelectedGroups());

			LoadSelectedTruckStatuses();
		}

		private void ClearFilter()
		{
			SearchString = string.Empty;
			// An empty SearchString is contained in every text, so after clearing, every item that
			// passes the type check in IsValueId shows again.
			TruckStatusListView.View.Filter = IsValueId;
		}

		/// <summary>
		/// This is a case-insensitive substring match on Text1. With SearchString "ton", an item
		/// whose Text1 is "Tonnage" passes. Items that are not StandardViewModel are hidden.
		/// </summary>
		private bool IsValueId(object obj)
		{
			var item = obj as StandardViewModel;
			if (item == null)
				return false;

			return item.Text1.ToLower().Contains(SearchString.ToLower());
		}
		private static GetTruckStatusByIdsResponse GetTruckStatusByIds(GetTruckStatusByIdsRequest request)
		{
			// The result is cast with as, so a null or differently typed result becomes null and
			// is replaced by PopulateNullResponse's response; the callbacks read Success from
			// whatever comes back.
			var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetTruckStatusByIds(request)) as GetTruckStatusByIdsResponse;
			if (response == null)
				response = ServiceHelper.PopulateNullResponse<GetTruckStatusByIdsResponse>();
			return response;
		}
		/// <summary>
		/// Fetches the optioned statuses by their GuidValue Ids. This races with the full-list
		/// load, so whichever callback runs second finds those Ids already present and skips them.
		/// </summary>
		private void LoadSelectedTruckStatuses()
		{
			if (AvailableOptions != null && AvailableOptions.Any())
			{
				AsyncWorker.Execute(() => GetTruckStatusByIds(new GetTruckStatusByIdsRequest
				{
					Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList()
				}),
							 response =>
							 {
								 if (response.Success)
								 {
									 foreach (var type in response.Statuses)
									 {
										 var typeGroup = TruckStatuses.FirstOrDefault(c => c.Id == type.Id);
										 if (typeGroup == null)
										 {
												 lock (_listLock)
												 {
													 var newItem = new UserDefinedValuesDataModel
													 {
														 Id = type.Id,
														 CodeValue = type.CodeValue,
														 Description = type.ReportDescription
													 };
													 if (TruckStatuses.All(am => am.Id != newItem.Id))
													 {
														 TruckStatuses.Add(newItem);
													 }
												 }
										 }
									 }
									 // Preselection runs here, after the by-id items are in
									 // TruckStatuses, so each option can find its matching entry.
									 SelectTruckStatusesFromAvailableOptions();
								 }
								 else
								 {
									 MessageBoxHelper.ShowError(response.FailureInformation);
								 }
							 },
							 this);
			}
		}

		/// <summary>
		/// Success is set before the view is closed.
		/// </summary>
		private void OnDone()
		{
			Success = true;
			Controller.CloseViewForModel(this);
		}

		/// <summary>
		/// Walks from the end so that RemoveAt never shifts an index still to be visited. With
		/// three items flagged at 0 and 1, index 2 stays, then 1 and 0 are removed.
		/// </summary>
		private void RemoveSelectedGroups()
		{
			for (var index = SelectedTruckStatuses.Count - 1; index >= 0; index--)
			{
				if (SelectedTruckStatuses[index].IsTruckStatusSelectedForDeletion)
				{
					SelectedTruckStatuses.RemoveAt(index);
				}
			}
		}
		/// <summary>
		/// The Contains check stops items that are already selected from being added twice.
		/// </summary>
		private void SelectAllTruckStatuses()
		{
			foreach (var truckGroup in TruckStatuses)
			{
				if (!SelectedTruckStatuses.Contains(truckGroup))
					SelectedTruckStatuses.Add(truckGroup);
			}
		}
		/// <summary>
		/// Matches options to statuses by Id and adds the TruckStatuses instance rather than a new
		/// object, so the list and the selection share items. Options with no loaded status are
		/// skipped.
		/// </summary>
		private void SelectTruckStatusesFromAvailableOptions()
		{
			if (AvailableOptions != null && AvailableOptions.Any())
			{
				foreach (var availableOption in AvailableOptions)
				{
					var foundInAvailableList = TruckStatuses.Any(c => c.Id == availableOption.GuidValue);
					var wasPreviouslySelected = SelectedTruckStatuses.Any(c => c.Id == availableOption.GuidValue);

					if (foundInAvailableList && !wasPreviouslySelected)
						SelectedTruckStatuses.Add(TruckStatuses.FirstOrDefault(c => c.Id == availableOption.GuidValue));
				}
			}
		}
		private static GetTruckStatusListResponse GetTruckStatusList(GetTruckStatusListRequest request)
		{
			var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetTruckStatusList(request)) as GetTruckStatusListResponse;
			if (response == null)
				response = ServiceHelper.PopulateNullResponse<GetTruckStatusListResponse>();
			return response;
		}
		
		/// <summary>
		/// Setting SearchString to empty also disables the search button. Progress stays shown
		/// until the callback ends, whether the load succeeds or fails.
		/// </summary>
		private void ShowAllTruckStatuses()
		{
			TruckStatuses.Clear();
			SearchString = "";

			ShowProgress = true;
			AsyncWorker.Execute(() => GetTruckStatusList(new GetTruckStatusListRequest()),
				response =>
				{
					if (response.Success)
					{
						// Entries are checked by Id, so a status the by-id load added first is
						// not added again.
						foreach (var type in response.Statuses)
						{
							var newType = new UserDefinedValuesDataModel
							{
								Id = type.Id,
								CodeValue = type.CodeValue,
								Description = type.ReportDescription
							};
							lock (_listLock)
							{
								if (TruckStatuses.All(am => am.Id != newType.Id))
									TruckStatuses.Add(newType);
							}
						}
					}
					else
					{
						MessageBoxHelper.ShowError(response.FailureInformation);
					}

					ShowProgress = false;
				});
			// The view is created right after the load starts, not in the callback. It wraps the
			// same ObservableCollection, so statuses added later appear in it.
			TruckStatusListView = new CollectionViewSource { Source = TruckStatuses };
		}
	}
}
