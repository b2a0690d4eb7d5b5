/*
 * A lookup dialog model for picking dispatch containers. On construction it asynchronously loads
 * the full container list into Containers, wraps it in a CollectionViewSource for filtering, and
 * registers the Select All, Done, Cancel, Search, Clear Filter and Remove actions. If report
 * options were passed in, a second asynchronous request fetches those containers by id, merges any
 * missing ones into Containers and pre-selects them in SelectedContainers. Both loads add into the
 * same collection and skip ids already present, so either may finish first. Done sets Success
 * before closing the view.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class ContainerLookupViewModel : ViewModel, IViewModelExtended
	{
		/// <summary>
		/// Guards the additions made in LoadSelectedContainers' response handler; no other code
		/// here takes this lock.
		/// </summary>
		private readonly object _listLock = new object();
		private string _searchString = string.Empty;
		private CollectionViewSource _inventoryGroupListView;
		private ObservableCollection<UserDefinedValuesDataModel> _selectedContainers = new ObservableCollection<UserDefinedValuesDataModel>();
		private bool _searchButtonIsEnabled;
		private bool _showProgress;

		/// <summary>
		/// AvailableOptions must be assigned before LoadSelectedContainers runs, since that call
		/// reads it to build the id request and to choose what to pre-select.
		/// </summary>
		public ContainerLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
		{
			AvailableOptions = availableOptions;
			Containers = new ObservableCollection<UserDefinedValuesDataModel>();
			ShowAllContainers();
			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text, false, (a, o) =>
			{
				SelectAllContainers();
			}, brushResourceKey: "CODE.Framework-Icon-SelectAll"));

			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Done).Text, false, (a, o) =>
			{
				OnDone();
			}));

			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) =>
			{
				this.Cancel();
			}));

			SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text, false, (a, o) =>
			{
				// The filter reads SearchString when the view is refreshed, so typing alone does
				// not filter; the list changes only when this action or ClearFilter assigns the
				// filter.
				ContainerListView.View.Filter = IsValueId;
			});

			ClearFilterAction = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearFilter).Text, false, (action, o) =>
			{
				ClearFilter();
			});

			RemoveSelectedTypeCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Remove).Text, false, (action, o) =>
			{
				RemoveSelectedGroups();
			});

			LoadSelectedContainers();
		}

		public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

		public ViewAction ClearFilterAction { get; set; }

		public CollectionViewSource ContainerListView
		{
			get
			{
				return _inventoryGroupListView;
			}
			set
			{
				_inventoryGroupListView = value;
				NotifyChanged("ContainerListView");
			}
		}

		public ObservableCollection<UserDefinedValuesDataModel> Containers { get; set; }

		/// <summary>
		/// Derived from ShowProgress; the ShowProgress setter raises its change notification so
		/// bound views update together.
		/// </summary>
		public Visibility ProgressVisibility
		{
			get
			{
				return ShowProgress ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public ViewAction RemoveSelectedTypeCommand { get; set; }

		public bool SearchButtonIsEnabled
		{
			get
			{
				return _searchButtonIsEnabled;
			}
			set
			{
				_searchButtonIsEnabled = value;
				NotifyChanged("SearchButtonIsEnabled");
			}
		}

		public string SearchButtonToolTip
		{
			get
			{
				return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PressEnterToSearch).Text;
			}
		}

		public ViewAction SearchCommand { get; set; }

		public string SearchString
		{
			get
			{
				return _searchString;
			}
			set
			{
				// The text is kept and announced either way; only the search button state depends
				// on length, e.g. "a " trims to "a" (1) and disables it, while "ab" enables it.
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

		public ObservableCollection<UserDefinedValuesDataModel> SelectedContainers
		{
			get
			{
				return _selectedContainers;
			}
			set
			{
				_selectedContainers = value;
			}
		}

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
				return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectOptions).Text;
			}
		}

		public bool IsCancel { get; set; }

		private void ClearFilter()
		{
			SearchString = string.Empty;
			// With SearchString now empty, Contains("") is true for every item with text, so
			// reassigning the filter shows all StandardViewModel items again.
			ContainerListView.View.Filter = IsValueId;
		}

		private bool IsValueId(object obj)
		{
			// Items that are not StandardViewModel are always hidden by this filter.
			var model = obj as StandardViewModel;

			if (model == null)
			{
				return false;
			}

			// Case-insensitive substring match, e.g. search "BOX" matches Text1 "12 - Box".
			if (model.Text1.ToLower().Contains(SearchString.ToLower()))
			{
				return true;
			}

			return false;
		}

		private static GetContainerByIdsResponse GetContainerByIds(GetContainerByIdsRequest request)
		{
			// The ?? substitutes a response from PopulateNullResponse when the call result is null
			// or not of the expected type, so callers can read Success without a null check.
			return (new ServiceHelper().Call((service) => service.GetContainerByIds(request))
				as GetContainerByIdsResponse) ?? ServiceHelper.PopulateNullResponse<GetContainerByIdsResponse>();
		}

		private void LoadSelectedContainers()
		{
			if (AvailableOptions != null && AvailableOptions.Any())
			{
				AsyncWorker.Execute(() => GetContainerByIds(new GetContainerByIdsRequest()
				{
					Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList()
				}), response =>
				{
					if (response.Success)
					{
						foreach (var type in response.Containers)
						{
							// The id check runs before and again inside the lock, so a container
							// already added by the other load is not added twice.
							if (Containers.FirstOrDefault(c => c.Id == type.Id) == null)
							{
								lock (_listLock)
								{
									var typegroup = new UserDefinedValuesDataModel
									{
										Id = type.Id,
										CodeValue = type.UserDispatchContainerNumber + " - " + type.Description,
										Description = type.Description
									};

									if (Containers.All(am => am.Id != typegroup.Id))
										Containers.Add(typegroup);
								}
							}
						}
						// Runs only after the by-id results are merged, so each requested id can
						// be found in Containers when matched.
						SelectContainersFromAvailableOptions();
					}
					else
					{
						response.FailureInformation.ShowError();
					}
				}, this, ModelStatus.Loading);
			}
		}

		private void OnDone()
		{
			Success = true;
			Controller.CloseViewForModel(this);
		}

		private void RemoveSelectedGroups()
		{
			// Walks backwards so RemoveAt does not shift items not yet visited; with three items,
			// removing index 2 leaves indices 0 and 1 unchanged.
			for (var i = SelectedContainers.Count - 1; i >= 0; i--)
			{
				if (SelectedContainers[i].IsContainerSelectedForDeletion)
				{
					SelectedContainers.RemoveAt(i);
				}
			}
		}

		private void SelectAllContainers()
		{
			// Uses the whole Containers collection, not only items passing the current filter;
			// duplicates are skipped by id.
			foreach (var container in Containers)
			{
				if (SelectedContainers.All(s => s.Id != container.Id))
					SelectedContainers.Add(container);
			}
		}

		private void SelectContainersFromAvailableOptions()
		{
			if (AvailableOptions != null && AvailableOptions.Any())
			{
				foreach (var availableOption in AvailableOptions)
				{
					// An option whose id is not in Containers is skipped, and one already selected
					// is not added again.
					var isInAvailableList = Containers.Any(c => c.Id == availableOption.GuidValue);
					var isInGroupList = SelectedContainers.Any(c => c.Id == availableOption.GuidValue);

					if (isInAvailableList && !isInGroupList)
					{
						SelectedContainers.Add(Containers.FirstOrDefault(c => c.Id == availableOption.GuidValue));
					}
				}
			}
		}

		private static GetDispatchContainerListResponse GetDispatchContainerList(GetDispatchContainerListRequest request)
		{
			return (new ServiceHelper().Call((service) => service.GetDispatchContainerList(request))
				as GetDispatchContainerListResponse) ?? ServiceHelper.PopulateNullResponse<GetDispatchContainerListResponse>();
		}

		private void ShowAllContainers()
		{
			// Clearing and resetting SearchString come first so the new view starts unfiltered and
			// empty before results arrive.
			Containers.Clear();
			SearchString = "";

			ShowProgress = true;
			AsyncWorker.Execute(() => GetDispatchContainerList(new GetDispatchContainerListRequest()), response =>
			{
				if (response.Success)
				{
					// Sorted by container number before adding; CodeValue joins number and
					// description, e.g. "12" and "Box" give "12 - Box".
					foreach (var type in response.Containers.OrderBy(t => t.UserDispatchContainerNumber))
					{
						var typegroup = new UserDefinedValuesDataModel
						{
							Id = type.Id,
							CodeValue = type.UserDispatchContainerNumber + " - " + type.Description,
							Description = type.UserDispatchContainerNumber
						};
						if (Containers.All(am => am.Id != typegroup.Id))
							Containers.Add(typegroup);
					}
				}
				else
				{
					response.FailureInformation.ShowError();
				}
				// Runs after both success and failure, so the progress indicator is hidden either
				// way.
				ShowProgress = false;
			}, null, ModelStatus.Loading);
			// Created right after starting the load but over the same Containers instance, so
			// items added later by the callback appear in the view.
			ContainerListView = new CollectionViewSource
			{
				Source = Containers
			};
		}
	}

	/// <summary>
	/// A selectable status entry whose filter text is its display string.
	/// </summary>
	public class ContainerStatusDataModel : StandardViewModel
	{
		private bool _isContainerStatuseselectedForDeletion;

		public ContainerStatusDataModel()
		{
			// Defaults keep Text1 non-null and Value at zero until the caller sets them.
			Display = string.Empty;
			Value = 0;
		}

		public string Display { get; set; }

		public bool IsContainerStatuseselectedForDeletion
		{
			get { return _isContainerStatuseselectedForDeletion; }
			set
			{
				_isContainerStatuseselectedForDeletion = value;
				NotifyChanged("IsContainerStatuseselectedForDeletion");
			}
		}

		public override string Text1
		{
			// Returning Display means a search filter over these items matches on the display
			// string.
			get { return Display; }
		}

		public int Value { get; set; }
	}
}
