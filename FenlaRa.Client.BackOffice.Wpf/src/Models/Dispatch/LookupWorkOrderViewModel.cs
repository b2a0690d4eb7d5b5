/*
 * Backs a lookup view that lists one customer's work orders, filtered by status, checked priority
 * types, a date range and selected yards, and lets the user pick one. The constructor records the
 * customer, selects the Today quick date, builds one checkable entry per priority type and
 * registers the toolbar actions. The ShowAll and TriggerSearch overrides build a request from the
 * current filters on a background worker. On success, SetWorkOrderCollection rebuilds the visible
 * list and selects its first row. Add and Edit open modal views and call RefreshData when those
 * views close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
	public class LookupWorkOrderViewModel : SearchViewModel, IViewModelExtended
	{
		/// <summary>
		/// The steps run in order: the quick dates come first so SelectedQuickDate is set, then the
		/// priority entries, then the actions, which read captured properties only when they run.
		/// </summary>
		public LookupWorkOrderViewModel(Guid customerId, string cust)
            : base(AutoCompleteType.WorkOrder)
		{
			CustomerId = customerId;
            CustomerName = cust;
            LoadQuickDates();
            LoadPriorityTypeList();
            LoadActions();
		}

		string _customerName;
		public string CustomerName
		{
			get { return _customerName; }
			// Raises a change for ViewTitle rather than CustomerName, because the title text is
			// built from the customer name.
			set
			{
				_customerName = value;
				this.NotifyChanged(vm => vm.ViewTitle);
			}
		}
	    public bool IsCancel { get; set; }
		public Guid CustomerId { get; set; }
		public bool IncludeInactive { get; set; }
        

        #region Display Properties

        /// <summary>
        /// Each display label takes the first TextOptions entry with the matching binding code;
        /// First throws if no entry has that code.
        /// </summary>
        public string IncludeInactiveDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeInactive).Text + "?";
            }
        }
	    public string ViewTitle
	    {
	        get
	        {
	            // For a caption "Work Orders" and customer "X" this yields "Work Orders:X", with
	            // no space after the colon, unlike FilterDisplay and QuickDateDisplay.
	            return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.WorkOrders).Text + ":" + CustomerName;
	        } 
	    }

	    public string StatusDisplay
	    {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Status).Text;
            }
	    }

	    public string TypeDisplay
	    {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Type).Text;
            }
	    }

	    public string FilterDisplay
	    {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterBy).Text + ": ";
            }
	    }

	    public string QuickDateDisplay
	    {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.QuickDate).Text + ": ";
            }
	    }

	    public string StartDateDisplay
	    {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.StartDate).Text;
            }
	    }

	    public string EndDateDisplay
	    {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EndDate).Text;
            }
	    }
#endregion

		#region Data Collection Properties
        ObservableCollection<WorkOrderListDataViewModel> _workOrderCollection = new ObservableCollection<WorkOrderListDataViewModel>();
        public ObservableCollection<WorkOrderListDataViewModel> WorkOrderCollection
		{
			get { return _workOrderCollection; }
			set
			{
				_workOrderCollection = value;
                this.NotifyChanged(vm => vm.WorkOrderCollection);
			}
		}

        WorkOrderListDataViewModel _selectedWorkOrder;
        public WorkOrderListDataViewModel SelectedWorkOrder
		{
			get { return _selectedWorkOrder; }
			set
			{
				_selectedWorkOrder = value;
				// Invalidating the actions makes Edit re-check its canExecute, which depends on a
				// row being selected.
				InvalidateAllActions();
                this.NotifyChanged(vm => vm.SelectedWorkOrder);
			}
		}

	    public List<WorkOrderStatus> StatusList
	    {
            get
            {
                // Builds a new list of raw enum values on every read, taken from the binding
                // entries' ItemType.
                return EnumSupport.GetEnumForBinding<WorkOrderStatus>().Select(items => items.ItemType).ToList();
            }
	    }

		/// <summary>
		/// Sent to the service cast to int in both the list and search requests.
		/// </summary>
		public WorkOrderStatus StatusFilter { get; set; }

		public List<EnumsForBinding<PriorityType>> PTypeList
		{
            get{ return EnumSupport.GetEnumForBinding<PriorityType>(); }
		}

        /// <summary>
        /// The Value of each checked entry goes into PriorityTypes in every request.
        /// </summary>
        ObservableCollection<EnumExtendedClass<PriorityType>> _priorityTypeList = new ObservableCollection<EnumExtendedClass<PriorityType>>();
        public ObservableCollection<EnumExtendedClass<PriorityType>> PriorityTypeList
		{
			get { return _priorityTypeList; }
			set
			{    
				_priorityTypeList = value;
			}
		}

		#endregion

		#region DateTime Properties

	    DateTime _startDate;
        public DateTime StartDate
		{
			get { return _startDate; }
			set
			{
				_startDate = value;
				this.NotifyChanged(vm => vm.StartDate);
			}
		}

        DateTime _endDate;
        public DateTime EndDate
		{
			get { return _endDate; }
			set
			{
				_endDate = value;
				this.NotifyChanged(vm => vm.EndDate);
			}
		}

		public ObservableCollection<QuickDate> QuickDates { get; set; }

	    QuickDate _selectedQuickDate;
        public QuickDate SelectedQuickDate
		{
			get { return _selectedQuickDate; }
			set
			{
				_selectedQuickDate = value;
				// The assigned quick date is flagged IsSelected as it is stored.
				_selectedQuickDate.IsSelected = true;
				this.NotifyChanged(vm => vm.SelectedQuickDate);
			}
		}

		#endregion 

		#region Methods
        void Select()
		{
		    // With no row selected nothing happens. Otherwise the view closes with
		    // SelectedWorkOrder still set.
		    if (SelectedWorkOrder == null)
		    {
		        return;
		    }

			Controller.CloseViewForModel(this);
		}

	    void ClearSelection()
		{
			// Clears the selection before closing, so the view closes with no work order chosen.
			SelectedWorkOrder = null;
		    Controller.CloseViewForModel(this);
		}

        void LoadActions()
        {
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, execute: (a, o) => {
                // The action result is used only if it is a ViewResult. Otherwise no close handler
                // is attached and the list is not refreshed.
                var view = Controller.Action("Dispatch", "WorkOrderAddModal", new BindingTargetX<Guid>(CustomerId)).Result as ViewResult;
                if (view != null) view.ViewClosed += (s, e) =>
                {
                    RefreshData();
                };
            }, brushResourceKey: "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, execute: (a, o) =>
            {
                // The Edit modal receives the selected order's Id and the customer Id. The
                // canExecute below keeps this from running with no selection.
                var view = Controller.Action("Dispatch", "WorkOrderEditModal", new BindingTargetX<Guid, Guid>(SelectedWorkOrder.Id, CustomerId)).Result as ViewResult;
                if (view != null) view.ViewClosed += (s, e) =>
                {
                    RefreshData();
                };
            }, canExecute: (a, o) => SelectedWorkOrder != null, brushResourceKey: "CODE.Framework-Icon-Edit"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearSelection).Text, execute: (a, o) => {
                ClearSelection();
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text, execute: (a, o) =>
            {
                Select();
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, execute: (a, o) =>
            {
                this.Cancel(null);
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), execute: (a, o) =>
            {
                Controller.CloseViewForModel(this);
                
            }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

	    void LoadQuickDates()
		{
			// The list of quick dates is built only once; later calls only reselect the Today
			// entry.
			if (QuickDates == null)
			{
				// Call whatever is needed to load all possible quick date items
                QuickDates = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDate>();
			}

			SelectedQuickDate = QuickDates.FirstOrDefault(qd => qd.QdType == QuickDateType.Today);
		}

        void LoadPriorityTypeList()
        {   
            // Appends one entry per PriorityType value; the list is not cleared first.
            foreach (var t in PTypeList)
            {
                PriorityTypeList.Add(new EnumExtendedClass<PriorityType>(t.ItemType));
            }

            NotifyChanged("");
        }

        void SetWorkOrderCollection(IEnumerable<WorkOrderListInformation> workOrderCollection)
	    {
	        WorkOrderCollection.Clear();

	        // Keeps the first row for each work order Id, then sorts by WorkOrderDate. For
	        // example, rows (Id A, 5th), (A, 7th), (B, 2nd) give B, then the first A row (5th).
	        foreach (var itm in (from i in workOrderCollection group i by i.Id into c select c.First()).OrderBy(c=>c.WorkOrderDate))
	        {
                var data = new WorkOrderListDataViewModel();
                Mapper.Map(itm, data);
                WorkOrderCollection.Add(data);
	        }

            // Selects the first (earliest) row, or null when the result is empty. Going through
            // the setter re-evaluates the actions.
            SelectedWorkOrder = WorkOrderCollection.FirstOrDefault();
	    }

        static GetWorkOrderListResponse GetWorkOrderList(GetWorkOrderListRequest request)
        {
            // A null response, or one of another type, is replaced by the result of
            // PopulateNullResponse, and the completion handler reads Success from the returned
            // object.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetWorkOrderList(request)) as GetWorkOrderListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetWorkOrderListResponse>();
            }

            return response;
        }

        void ShowAllMethod()
        {
            // The checked priority types are captured before the worker starts. The other filters
            // are read inside the worker lambda when the request is built.
            var types = (from itm in PriorityTypeList where itm.IsChecked select itm.Value).ToList();

            AsyncWorker.Execute(() =>
            {
                var request = new GetWorkOrderListRequest
                {
                    CustomerId = CustomerId,
                    Status = (int)StatusFilter,
                    PriorityTypes = types,
                    StartDate = StartDate,
                    EndDate = EndDate,
                    SourceYardIds = SelectedYardCollection.Select(yd => yd.Id).ToList()
                };

                return GetWorkOrderList(request);
            }, response =>
            {
                // Only a successful response replaces the list. A failure shows its
                // FailureInformation and leaves the current rows as they were.
                if (response.Success)
                {
                    SetWorkOrderCollection(response.WorkOrders);
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation);
                }

            }, this);
        }

        static SearchWorkOrderResponse SearchWorkOrder(SearchWorkOrderRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchWorkOrder(request)) as SearchWorkOrderResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SearchWorkOrderResponse>();
            }

            return response;
        }

        void TriggerSearchMethod()
        {
            // A blank or whitespace-only search string sends no request.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            // Splits on spaces and drops one-character words. For "a bolt 7x", the tokens are a,
            // bolt and 7x; trimString holds bolt and 7x. The counts differ, so SearchString is
            // rewritten to "bolt 7x" and the user is notified.
            var workSearchString = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            var trimString = workSearchString.Where(t => t.Trim().Length > 1).ToArray();
            if (workSearchString.Count != trimString.Count())
            {
                SearchString = string.Join(" ", trimString);
                Controller.Notification("Single letters will be ignored in the search");
                // If every word was a single character, such as "a b", nothing is left to search
                // and no request is sent.
                if (trimString.Length == 0)
                    return;
            }
            var types = (from itm in PriorityTypeList where itm.IsChecked select itm.Value).ToList();

            AsyncWorker.Execute(() =>
            {
                // SearchText uses SearchString after any rewrite above, so the service never
                // receives the dropped single letters.
                var request = new SearchWorkOrderRequest
                {
                    SearchText = SearchString,
                    CustomerId = CustomerId,
                    Status = (int)StatusFilter,
                    PriorityTypes = types,
                    StartDate = StartDate,
                    EndDate = EndDate,
                    SourceYardIds = SelectedYardCollection.Select(yd => yd.Id).ToList()
                };

                return SearchWorkOrder(request);
            }, response =>
            {
                if (response.Success)
                {
                    SetWorkOrderCollection(response.WorkOrders);
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation);
                }

            }, this);
        }

	    #endregion 

		/// <summary>
		/// Routes the base class's show-all entry point to the work order list request.
		/// </summary>
		internal override void ShowAll()
		{
			ShowAllMethod();
		}

		/// <summary>
		/// Routes the base class's search entry point to the single-letter filtering and the search
		/// request.
		/// </summary>
		internal override void TriggerSearch()
		{
			TriggerSearchMethod();
		}
		
		/// <summary>
		/// Overridden with an empty body, so this view model does nothing when ShowAllParent is
		/// invoked.
		/// </summary>
		internal override void ShowAllParent()
		{
		}
	}
}
