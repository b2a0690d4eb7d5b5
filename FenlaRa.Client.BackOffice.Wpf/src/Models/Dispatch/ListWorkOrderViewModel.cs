/*
 * Lists one customer's work orders for a WPF back-office screen, filtered by status, checked
 * priority types, a start and end date, and selected yards. The constructor loads the quick dates,
 * the priority check list and the toolbar actions. The ShowAll and TriggerSearch overrides build a
 * service request and run the call through AsyncWorker. On success, the returned rows go to
 * SetWorkOrderCollection, which rebuilds the bound list and selects its first item. Add and Edit
 * open other views and call RefreshData when those views close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
	public class ListWorkOrderViewModel : SearchViewModel
	{
		#region Private Members
		private string _customerName;
		private WorkOrderListDataViewModel _selectedWorkOrder;
		private ObservableCollection<WorkOrderListDataViewModel> _workOrderCollection = new ObservableCollection<WorkOrderListDataViewModel>();
		private ObservableCollection<EnumExtendedClass<PriorityType>> _priorityTypeList = new ObservableCollection<EnumExtendedClass<PriorityType>>();
		private DateTime _startDate;
		private DateTime _endDate;
		private QuickDate _selectedQuickDate;
		#endregion

		/// <summary>
		/// Quick dates load first because both query methods read SelectedQuickDate.QdType. The
		/// SelectedQuickDate setter also dereferences its value, so the default list must contain a
		/// ThisWeek entry.
		/// </summary>
		public ListWorkOrderViewModel(Guid customerId, string cust)
			: base(AutoCompleteType.WorkOrder, false)
		{
			CustomerId = customerId;
			CustomerName = cust;
			LoadQuickDates();
			LoadPriorityTypeList();
			LoadActions();
		}

		#region Properties
		public Guid CustomerId { get; set; }

		public bool IncludeInactive { get; set; }
		public string IncludeInactiveDisplay
		{
			get
			{
				return Helper.GetTextOptionsText(TextBindingName.ListWorkOrderView_IncludeInActive) + "?";
			}
		}

		public string ViewTitle
		{
			get
			{
				return Helper.GetTextOptionsText(TextBindingName.WorkOrderListView_ViewTitle) + ":" + CustomerName;
			}
		}

		public string StatusDisplay
		{
			get
			{
				return Helper.GetTextOptionsText(TextBindingName.StatusLabel);
			}
		}

		public string TypeDisplay
		{
			get
			{
				return Helper.GetTextOptionsText(TextBindingName.Type);
			}
		}

		public string FilterDisplay
		{
			get
			{
				return Helper.GetTextOptionsText(TextBindingName.Filter) + @": ";
			}
		}

		public string QuickDateDisplay
		{
			get
			{
				return Helper.GetTextOptionsText(TextBindingName.QuickDateName) + @": ";
			}
		}

		public string StartDateDisplay
		{
			get
			{
				return Helper.GetTextOptionsText(TextBindingName.StartDate);
			}
		}

		public string EndDateDisplay
		{
			get
			{
				return Helper.GetTextOptionsText(TextBindingName.EndDate);
			}
		}

		public string CustomerName
		{
			get { return _customerName; }
			set
			{
				_customerName = value;
				// Raises ViewTitle rather than CustomerName, because the title is the only bound
				// text built from this value.
				NotifyChanged(nameof(ViewTitle));
			}
		}

		public ObservableCollection<WorkOrderListDataViewModel> WorkOrderCollection
		{
			get { return _workOrderCollection; }
			set
			{
				_workOrderCollection = value;
				NotifyChanged(nameof(WorkOrderCollection));
			}
		}

		public WorkOrderListDataViewModel SelectedWorkOrder
		{
			get { return _selectedWorkOrder; }
			set
			{
				_selectedWorkOrder = value;
				// Re-evaluates the actions so that Edit, which requires a selection, turns on or
				// off with each selection change.
				InvalidateAllActions();
				NotifyChanged(nameof(SelectedWorkOrder));
			}
		}

		public List<WorkOrderStatus> StatusList
		{
			get
			{
				// Reduces the binding helper's entries to the raw enum values for the status
				// picker.
				return EnumSupport.GetEnumForBinding<WorkOrderStatus>().Select(items => items.ItemType).ToList();
			}
		}
		/// <summary>
		/// Sent to the service as a nullable int through a cast in both request builders.
		/// </summary>
		public WorkOrderStatus StatusFilter { get; set; }


		public List<EnumsForBinding<PriorityType>> PTypeList
		{
			get
			{
				return EnumSupport.GetEnumForBinding<PriorityType>();
			}
		}

		/// <summary>
		/// The setter raises no change notification. A bound view only sees items added to the
		/// existing collection.
		/// </summary>
		public ObservableCollection<EnumExtendedClass<PriorityType>> PriorityTypeList
		{
			get
			{
				return _priorityTypeList;
			}
			set
			{
				_priorityTypeList = value;
			}
		}

		public DateTime StartDate
		{
			get
			{
				return _startDate;
			}
			set
			{
				_startDate = value;
				NotifyChanged("StartDate");
			}
		}

		public DateTime EndDate
		{
			get
			{
				return _endDate;
			}
			set
			{
				_endDate = value;
				NotifyChanged("EndDate");
			}
		}

		public ObservableCollection<QuickDate> QuickDates { get; set; }
		/// <summary>
		/// Gets or sets the selected quick date.
		/// </summary>
		public QuickDate SelectedQuickDate
		{
			get { return _selectedQuickDate; }
			set
			{
				_selectedQuickDate = value;
				// Marks the chosen quick date as selected; nothing here clears the flag on the
				// previous one.
				_selectedQuickDate.IsSelected = true;
				NotifyChanged(nameof(SelectedQuickDate));
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Registers three toolbar actions: Add, Edit and Close. Only Edit has a can-execute
		/// condition.
		/// </summary>
		private void LoadActions()
		{
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add),
				false, (a, o) =>
				{
					// If the controller's result is not a ViewResult, no close handler is attached
					// and the list is not refreshed.
					var viewResult =
						Controller.Action("Dispatch", "WorkOrderAdd", new { Id = CustomerId })
								.Result as ViewResult;
					if (viewResult != null)
						viewResult.ViewClosed += (s, e) =>
						{
							RefreshData();
						};
				}, brushResourceKey: "CODE.Framework-Icon-Add"));

			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit),
				false, (a, o) =>
				{
					// SelectedWorkOrder.Id is read without a null check; the can-execute lambda
					// below keeps Edit unavailable while nothing is selected.
					var viewResult =
						Controller.Action("Dispatch", "WorkOrderEdit", new { Id = SelectedWorkOrder.Id, CustomerId = CustomerId })
								.Result as ViewResult;
					if (viewResult != null)
						viewResult.ViewClosed += (s, e) =>
						{
							RefreshData();
						};
				}, (a, o) => SelectedWorkOrder != null, brushResourceKey: "CODE.Framework-Icon-Edit"));

			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
				false, (a, o) =>
				{
					Controller.CloseViewForModel(this);
				}, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
		}

		private void LoadQuickDates()
		{
			if (QuickDates == null)
			{
				// Builds the list only once. Later calls just reset the selection to This Week.
				QuickDates = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDate>();
			}
			SelectedQuickDate = QuickDates.FirstOrDefault(qd => qd.QdType == QuickDateType.ThisWeek);
		}

		private void LoadPriorityTypeList()
		{


			// Adds one checkable entry per PriorityType value, in the order the binding helper
			// returns them.
			foreach (EnumsForBinding<PriorityType> item in PTypeList)
			{
				PriorityTypeList.Add(new EnumExtendedClass<PriorityType>(item.ItemType));
			}

			NotifyChanged("");
		}

		private void SetWorkOrderCollection(IEnumerable<WorkOrderListInformation> workOrderCollection)
		{
			// Clears and refills the same instance instead of replacing it, so the existing
			// binding keeps tracking it.
			WorkOrderCollection.Clear();

			// Rows with a duplicate Id collapse to the first one returned, then sort by date
			// ascending. For example, rows with Id 7 dated the 3rd, Id 7 dated the 1st, and Id 9
			// dated the 2nd become Id 9, then Id 7 dated the 3rd.
			foreach (WorkOrderListInformation item in workOrderCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.WorkOrderDate))
			{
				var viewModel = new WorkOrderListDataViewModel();

				Mapper.Map(item, viewModel);

				WorkOrderCollection.Add(viewModel);
			}

			// Becomes null when the response holds no rows, which also disables Edit.
			SelectedWorkOrder = WorkOrderCollection.FirstOrDefault();
		}

		private static GetWorkOrderListResponse GetWorkOrderList(GetWorkOrderListRequest request)
		{
			var response =
				 new ServiceHelper().Call<IBackOfficeService>(service => service.GetWorkOrderList(request)) as
					  GetWorkOrderListResponse;

			// Swaps a null or wrongly typed reply for a populated default, so the callback can
			// read Success without a null check.
			return response ?? ServiceHelper.PopulateNullResponse<GetWorkOrderListResponse>();
		}

		private void ShowAllMethod()
		{
			// Holds the Value of every checked priority entry. The list is empty when none are
			// checked.
			List<int> types = PriorityTypeList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();

			// Only the This Week quick date pushes EndDate toward the end of its day. The time is
			// counted from the start of that day, so repeated refreshes leave EndDate where it is.
			if (SelectedQuickDate.QdType == QuickDateType.ThisWeek)
			{
				// Example: an EndDate of 5 March 14:00 becomes 5 March 23:59:59.4, since 59.99
				// minutes is 59 minutes 59.4 seconds.
				EndDate = EndDate.Date.AddHours(23d).AddMinutes(59.99);
			}

			// The request is built inside the worker lambda, so SelectedYardCollection and the
			// other inputs are read when the worker runs.
			AsyncWorker.Execute(() => GetWorkOrderList(new GetWorkOrderListRequest
			{
				CustomerId = CustomerId,
				Status = (int?)StatusFilter,
				PriorityTypes = types,
				StartDate = StartDate,
				EndDate = EndDate,
				SourceYardIds = SelectedYardCollection.Select(yd => yd.Id).ToList()
			}), response =>
			{
				// On failure the current list is left as it was, and only a status message is
				// shown.
				if (response.Success)
				{
					SetWorkOrderCollection(response.WorkOrders);
				}
				else
				{
					StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failed,
						DispatcherPriority.ApplicationIdle);
				}
			}, this, ModelStatus.Failed);
		}

		private static SearchWorkOrderResponse SearchWorkOrder(SearchWorkOrderRequest request)
		{
			var response =
				 new ServiceHelper().Call<IBackOfficeService>(service => service.SearchWorkOrder(request)) as
					  SearchWorkOrderResponse;

			return response ?? ServiceHelper.PopulateNullResponse<SearchWorkOrderResponse>();
		}

		private void TriggerSearchMethod()
		{
			// Blank or whitespace-only text sends no request.
			if (string.IsNullOrEmpty(SearchString.Trim()))
				return;

			// Example: "a pump 7 valve" splits into four words; the filter below keeps "pump" and
			// "valve".
			var splitSearch = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();

			string[] retSearch = splitSearch.Where(t => t.Trim().Length > 1).ToArray();

			if (splitSearch.Count != retSearch.Length)
			{
				// Writes the kept words back so the search box shows what was actually searched,
				// then warns the user. Input made only of single characters, such as "a b", stops
				// here.
				SearchString = string.Join(" ", retSearch);
				Controller.Notification("Single letters will be ignored in the search");
				if (retSearch.Length == 0)
					return;
			}

			List<int> types = PriorityTypeList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();

			// Same adjustment as in ShowAllMethod: EndDate stays at the end of its day on each
			// search while This Week stays selected.
			if (SelectedQuickDate.QdType == QuickDateType.ThisWeek)
			{
				EndDate = EndDate.Date.AddHours(23d).AddMinutes(59.99);
			}

			AsyncWorker.Execute(() => SearchWorkOrder(new SearchWorkOrderRequest
			{
				SearchText = SearchString,
				CustomerId = CustomerId,
				Status = (int?)StatusFilter,
				PriorityTypes = types,
				StartDate = StartDate,
				EndDate = EndDate,
				SourceYardIds = SelectedYardCollection.Select(yd => yd.Id).ToList()
			}), response =>
			{
				if (response.Success)
				{
					SetWorkOrderCollection(response.WorkOrders);
				}
				else
				{
					StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failed,
						DispatcherPriority.ApplicationIdle);
				}
			}, this, ModelStatus.Failed);
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Both overrides hand off to the private methods that build and send the matching request.
		/// </summary>
		internal override void ShowAll()
		{
			ShowAllMethod();
		}
		
		internal override void TriggerSearch()
		{
			TriggerSearchMethod();
		}

		/// <summary>
		/// Intentionally empty for this screen.
		/// </summary>
		internal override void ShowAllParent()
		{
		}

		#endregion
	}
}
