/*
 * Backs a lookup dialog that lets the user pick yard locations, for example as a report parameter.
 * The constructor starts a background load of every location for the given yard ids, wraps the
 * list in a CollectionViewSource for the grid, and registers the select-all, done and cancel
 * actions plus the search, clear and remove commands. It then loads the preselected option ids by
 * a second background call, which adds any missing entries to YardLocations and copies the
 * matching ones into SelectedYardLocations. Both callbacks share YardLocations and add to it only
 * under _listLock after an Id check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class YardLocationReportLookupViewModel : ViewModel, IViewModelExtended
	{
		/// <summary>
		/// Yard ids sent with the location list request; the constructor stores the list it
		/// receives as is.
		/// </summary>
		private List<Guid> _yardids;
		/// <summary>
		/// Guards the duplicate check and the add on YardLocations in both load callbacks, so the
		/// two loads cannot add the same Id twice.
		/// </summary>
		private readonly object _listLock = new object();
		/// <summary>
		/// Backing field for YardLocationListView.
		/// </summary>
		private CollectionViewSource _inventoryGroupListView;
		private string _searchString = String.Empty;
		/// <summary>
		/// Starts as an empty collection so that select-all and the preselection can add to it at
		/// once; the property setter replaces it without raising a change notification.
		/// </summary>
		private ObservableCollection<UserDefinedValuesDataModel> _selectedYardLocations = new ObservableCollection<UserDefinedValuesDataModel>();
		private bool _searchButtonIsEnabled;
		private bool _showProgress;

		/// <summary>
		/// Order matters here: ShowAllYardLocations creates YardLocationListView before it returns,
		/// and the search and clear commands depend on that view. LoadSelectedYardLocations runs
		/// last because it reads AvailableOptions.
		/// </summary>
		public YardLocationReportLookupViewModel(List<Guid> ids, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
		{
			_yardids = ids;
			AvailableOptions = availableOptions;
			YardLocations = new ObservableCollection<UserDefinedValuesDataModel>();

			// Only starts the load; items arrive later in the callback, after the constructor has
			// finished.
			ShowAllYardLocations();
			
			// First throws if TextOptions has no entry for the binding code, so every code used
			// here must exist in the text list.
			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SystemTextSelectAll).Text,
								   false, (a, o) => SelectAllYardLocations(), brushResourceKey: "CODE.Framework-Icon-SelectAll"));

			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SystemTextDone).Text,
									   false, (a, o) => OnDone()));
			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SystemTextCancel).Text,
									   false, (a, o) => this.Cancel()));

			// The predicate reads SearchString each time it runs, so the same method is assigned
			// again on every search.
			SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GenericSearch).Text,
				false,
				(a, o) => { YardLocationListView.View.Filter = IsValueId; });

			ClearFilterAction = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SystemTextClearFilter).Text, false,
				(action, o) => ClearFilter());

			RemoveSelectedTypeCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SystemTextRemove).Text, false,
				(action, o) => RemoveSelectedGroups());

			// The two loads run independently and may finish in either order; the Id checks on
			// YardLocations keep entries unique either way.
			LoadSelectedYardLocations();
		}

		public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

		/// <summary>
		/// The action that clears the current filter
		/// </summary>
		public ViewAction ClearFilterAction { get; set; }

		/// <summary>
		/// Grid view with the yard location data.
		/// </summary>
		public CollectionViewSource YardLocationListView
		{
			get { return _inventoryGroupListView; }
			set
			{
				_inventoryGroupListView = value;
				NotifyChanged("YardLocationListView");
			}
		}

		public ObservableCollection<UserDefinedValuesDataModel> YardLocations { get; set; }
		/// <summary>
		/// Computed only from ShowProgress, whose setter raises the change notification for this
		/// property.
		/// </summary>
		public Visibility ProgressVisibility
		{
			get { return ShowProgress ? Visibility.Visible : Visibility.Collapsed; }
		}

		public ViewAction RemoveSelectedTypeCommand { get; set; }

		/// <summary>
		/// Indicates whether the search button is enabled or not
		/// </summary>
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
		/// The tool tip text for the search button
		/// </summary>
		public string SearchButtonToolTip
		{
			get
			{
				return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SystemTextSearchTooltip).Text;
			}
		}

		/// <summary>
		/// The action that executes the YardLocation item search
		/// </summary>
		public ViewAction SearchCommand { get; set; }
		/// <summary>
		/// The text to search the list for.
		/// </summary>
		public string SearchString
		{
			get { return _searchString; }
			set
			{
				// Trims only for the length check. For example, " a " gives length 1 and disables
				// search, while "ab" enables it; the untrimmed value is stored in both cases.
				// Because Trim is called on it, value must not be null.
				if (value.Trim().Length >= 2)
				{
					SearchButtonIsEnabled = true;
					_searchString = value;
					NotifyChanged("SearchString");
				}
				else
				{
					SearchButtonIsEnabled = false;
					_searchString = value;
					NotifyChanged("SearchString");
				}
			}
		}

		public ViewAction SelectCommand { get; set; }
		/// <summary>
		///  Stores the yard locations selected by the user.
		/// </summary>
		public ObservableCollection<UserDefinedValuesDataModel> SelectedYardLocations
		{
			get { return _selectedYardLocations; }
			set
			{
				_selectedYardLocations = value;
			}
		}

		/// <summary>
		/// Determines whether or not to show the progress indicator.
		/// </summary>
		public bool ShowProgress
		{
			get { return _showProgress; }
			set
			{
				_showProgress = value;
				NotifyChanged("ShowProgress");
				NotifyChanged("ProgressVisibility");
			}
		}

		/// <summary>
		/// Indicates whether or not the YardLocation lookup was successful.
		/// </summary>
		public bool Success { get; set; }

		public string ViewTitle
		{
			get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SystemTextAvailableYardLocations).Text; }
		}
		public Boolean IsCancel { get; set; }

		/// <summary>
		/// Clears the current filter.
		/// </summary>
		private void ClearFilter()
		{
			SearchString = String.Empty;
			// With an empty SearchString, Contains("") matches every item, so the list shows
			// everything again.
			YardLocationListView.View.Filter = IsValueId;
		}

		/// <summary>
		/// Determines whether the specified item matches the current filter criteria
		/// </summary>
		/// <param name="obj">The object to match against the filter criteria.</param>
		/// <returns><c>true</c> if the item matches the filter's criteria, <c>false</c> otherwise.</returns>
		private bool IsValueId(object obj)
		{
			// Items that are not a StandardViewModel are always hidden by this filter.
			var UserDefinedValuesDataModel = obj as StandardViewModel;
			if (UserDefinedValuesDataModel == null) return false;
			// Compares case-insensitively by lowering both sides; for example Text1 "North Gate"
			// matches the search text "GATE".
			if (UserDefinedValuesDataModel.Text1.ToLower().Contains(SearchString.ToLower()))
				return true;
			return false;
		}

        /// <summary>
        /// Returns a default response when the call gives null or a different type, so callers can
        /// read Success without a null check.
        /// </summary>
        private static GetYardLocationByIdsResponse GetYardLocationByIds(GetYardLocationByIdsRequest request)
				{
					var h = new ServiceHelper();
					var response =
						h.Call<IBackOfficeService>(service => service.GetYardLocationByIds(request))
						as GetYardLocationByIdsResponse;
					// If the response is null, create a new one with default values
					if (response == null)
						response = ServiceHelper.PopulateNullResponse<GetYardLocationByIdsResponse>();
					return response;
				}

        /// <summary>
        /// Loads the preselected yard locations asynchronously
        /// </summary>
        private void LoadSelectedYardLocations()
        {
            // With nothing preselected, no service call is made.
            if (AvailableOptions == null || !AvailableOptions.Any())
                return;
            // Requests the locations whose ids are the GuidValue of each option.
            AsyncWorker.Execute(() => GetYardLocationByIds(new GetYardLocationByIdsRequest { Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList() }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        foreach (var type in response.YardLocations)
                                        {
                                            // This check runs without the lock, so the Id is
                                            // checked again inside it before adding.
                                            var curGroup = YardLocations.FirstOrDefault(c => c.Id == type.Id);
                                            if (curGroup == null)
                                            {
                                                lock (_listLock)
                                                {
                                                    var typegroup = new UserDefinedValuesDataModel
                                                    {
                                                        Id = type.Id,
                                                        CodeValue = type.Description,
                                                        Description = type.Description,
                                                    };
                                                    if (YardLocations.All(am => am.Id != typegroup.Id))
                                                        YardLocations.Add(typegroup);
                                                }
                                            }
                                        }
                                        // Runs after the merge, so every location this response
                                        // returned is in YardLocations and can be selected.
                                        SelectYardLocationsFromAvailableOptions();
                                    }
                                    else
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                }, this);
        }

		private void OnDone()
		{
			// Success tells the caller whether the user confirmed the dialog rather than
			// cancelling it.
			Success = true;
			Controller.CloseViewForModel(this);
		}
		/// <summary>
		/// Removes the selected yard locations from the selected list.
		/// </summary>
		private void RemoveSelectedGroups()
		{
			// Iterates backwards so that RemoveAt does not shift items that are still to be
			// checked. For example, with three items, index 2 is handled first and then index 1.
			for (var i = SelectedYardLocations.Count - 1; i >= 0; i--)
			{
				if (SelectedYardLocations[i].IsYardLocationSelectedForDeletion)
					SelectedYardLocations.RemoveAt(i);
			}
		}

		private void SelectAllYardLocations()
		{
			// Contains uses equality, and the items added are the same instances held in
			// YardLocations, so repeated select-all adds no duplicates.
			foreach (var inventorygroup in YardLocations)
			{
				if (!SelectedYardLocations.Contains(inventorygroup))
					SelectedYardLocations.Add(inventorygroup);
			}
		}
		private void SelectYardLocationsFromAvailableOptions()
		{
			if (AvailableOptions == null || !AvailableOptions.Any())
				return;
			foreach (var availableOption in AvailableOptions)
			{
				// Ids that are not present in YardLocations are skipped, and ids that are already
				// selected are not added again.
				var exists = YardLocations.Any(c => c.Id == availableOption.GuidValue);
				var selected = SelectedYardLocations.Any(c => c.Id == availableOption.GuidValue);
				if (exists && !selected)
				{
					SelectedYardLocations.Add(YardLocations.FirstOrDefault(c => c.Id == availableOption.GuidValue));
				}
			}
		}


		private static GetYardLocationListResponse GetYardLocationList(GetYardLocationListRequest request)
		{
			var h = new ServiceHelper();
			var response = h.Call<IBackOfficeService>(service => service.GetYardLocationList(request)) as GetYardLocationListResponse;

			// If the response is null, create a new one with default values
			if (response == null)
				response = ServiceHelper.PopulateNullResponse<GetYardLocationListResponse>();

			return response;
		}
		/// <summary>
		/// Loads all available yard locations.
		/// </summary>
		private void ShowAllYardLocations()
		{
			// Setting SearchString to an empty string also disables the search button.
			YardLocations.Clear();
			SearchString = "";
			ShowProgress = true;
			AsyncWorker.Execute(() => GetYardLocationList(new GetYardLocationListRequest { YardIds = _yardids }), response =>
			{
              
				if (response.Success)
				{
					// Both the code value and the description take the location's Description.
					foreach (var type in response.Locations)
					{
						var yardgroup = new UserDefinedValuesDataModel
						{
							Id = type.Id,
							CodeValue = type.Description,
							Description = type.Description,
						};
						lock (_listLock)
						{
							// Skips an Id that the preselection load may already have added.
							if (YardLocations.All(am => am.Id != yardgroup.Id))
								YardLocations.Add(yardgroup);
						}
					}
				}
				else
				{
					MessageBoxHelper.ShowError(response.FailureInformation);
				}
						// Clears the progress indicator whether the load succeeded or failed.
						ShowProgress = false;
			});

			// Created before the callback fills the list; because the source is an
			// ObservableCollection, the view shows new items as they are added.
			YardLocationListView = new CollectionViewSource { Source = YardLocations };
		}
	}
}
