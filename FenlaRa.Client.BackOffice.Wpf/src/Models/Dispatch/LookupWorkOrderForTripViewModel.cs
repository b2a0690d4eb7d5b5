/*
 * A lookup dialog model for choosing a work order to attach to a trip, tied to one customer, one
 * source yard and one trip that the constructor receives. The constructor fills the status
 * checklist, starts loading truck types in the background and registers the toolbar actions. The
 * search base class calls ShowAll or TriggerSearch. Each builds a service request from the checked
 * statuses, the truck-type filter and the time flags, runs it on AsyncWorker, and on success hands
 * the rows to SetWorkOrderCollection, which replaces the grid contents and selects the first row.
 * The Add and Edit actions open modal views and call RefreshData once those views close.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// The base class drives the search UI; this class fills in its ShowAll and TriggerSearch hooks
    /// and leaves ShowAllParent empty.
    /// </summary>
    public class LookupWorkOrderForTripViewModel : SearchViewModel, IViewModelExtended
    {
        private string _customerName;
        private WorkOrderForTripListDataViewModel _selectedWorkOrder;
        private TruckTypeDataViewModel _selectedTruckTypeFilter;
        private bool _allTrucks;
        private bool _allTruckTypes;
        private ObservableCollection<WorkOrderForTripListDataViewModel> _workOrderCollection = new ObservableCollection<WorkOrderForTripListDataViewModel>();
        private ObservableCollection<EnumExtendedClass<WorkOrderStatus>> _workOrderStatusList = new ObservableCollection<EnumExtendedClass<WorkOrderStatus>>();
        private ObservableCollection<TruckTypeDataViewModel> _truckTypeList = new ObservableCollection<TruckTypeDataViewModel>();

        #region Properties
        /// <summary>
        /// Set only by the constructor and sent as the single entry of SourceYardIds in both query
        /// types.
        /// </summary>
        private Guid _loadedYardId { get; set; }
        /// <summary>
        /// Set only by the constructor and sent as RequestedTripId in both query types.
        /// </summary>
        private Guid _loadedTripId { get; set; }

        public bool IsCancel { get; set; }
        public Guid CustomerId { get; set; }

        #region Display Properties

        public string ViewTitle
        {
            get
            {
                // First throws if TextList has no SearchFor entry; the result is that text, a
                // colon with no space, then the customer name, e.g. "T:Name".
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SearchFor).Text + ":" +
                    CustomerName;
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
                // Unlike the other labels, a colon and a space are appended so the filter caption
                // can sit directly before its control.
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": ";
            }
        }

        public string AllTruckTypesDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.AllTruckTypes);
            }
        }

        public string CurrentDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Current);
            }
        }

        public string FutureDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Future);
            }
        }

        public string PastDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Past);
            }
        }



        #endregion

        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                _customerName = value;
                // ViewTitle is computed from CustomerName, so the title binding has to be told to
                // re-read it.
                NotifyChanged(() => ViewTitle);
            }
        }

        public ObservableCollection<WorkOrderForTripListDataViewModel> WorkOrderCollection
        {
            get { return _workOrderCollection; }
            set
            {
                _workOrderCollection = value;
                NotifyChanged(() => WorkOrderCollection);
            }
        }

        public WorkOrderForTripListDataViewModel SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }
            set
            {
                _selectedWorkOrder = value;
                // Re-evaluates every action's canBeExecuted, which is what enables or disables
                // Edit as the selection changes.
                InvalidateAllActions();
                NotifyChanged(() => SelectedWorkOrder);
            }
        }

        public List<EnumsForBinding<WorkOrderStatus>> WorkOrderStatuses
        {
            // Builds a new list on every read; LoadWorkOrderStatusList reads it once to create the
            // checkable entries.
            get { return EnumSupport.GetEnumForBinding<WorkOrderStatus>().ToList(); }
        }

        public ObservableCollection<EnumExtendedClass<WorkOrderStatus>> WorkOrderStatusList
        {
            get { return _workOrderStatusList; }
            // No change notification; the collection is filled in place and its IsChecked flags
            // are read at query time.
            set { _workOrderStatusList = value; }
        }
        public TruckTypeDataViewModel SelectedTruckTypeFilter
        {
            get { return _selectedTruckTypeFilter; }
            // No change notification; the value is only read when a query request is built.
            set { _selectedTruckTypeFilter = value; }
        }

        public ObservableCollection<TruckTypeDataViewModel> TruckTypeList
        {
            get { return _truckTypeList; }
            set
            {
                _truckTypeList = value;
                NotifyChanged(() => TruckTypeList);
            }
        }

        public bool AllTrucks
        {
            get { return _allTrucks; }
            set
            {
                _allTrucks = value;
                // Only the derived CanSelectTruck is notified, so controls bound to it enable or
                // disable as the flag flips.
                NotifyChanged(() => CanSelectTruck);
            }
        }

        public bool CanSelectTruck
        {
            get { return !AllTrucks; }
        }

        public bool AllTruckTypes
        {
            get { return _allTruckTypes; }
            set
            {
                _allTruckTypes = value;
                // When true, queries send an empty TruckTypes list whatever
                // SelectedTruckTypeFilter holds.
                NotifyChanged(() => CanSelectTruckType);
            }
        }

        public bool CanSelectTruckType
        {
            get { return !AllTruckTypes; }
        }

        /// <summary>
        /// These three flags are copied into requests unchanged; IsPast is sent only by
        /// ShowAllMethod.
        /// </summary>
        public bool IsCurrent { get; set; }
        public bool IsFuture { get; set; }
        public bool IsPast { get; set; }

        #endregion

        #region Constructors

        public LookupWorkOrderForTripViewModel(Guid customerId,string cust,Guid yardId,Guid tripId)
            : base(AutoCompleteType.WorkOrder,true)
        {
            _loadedYardId = yardId;
            _loadedTripId = tripId;
            CustomerId = customerId;
            CustomerName = cust;
            // Lists load before the actions are registered; truck types arrive asynchronously, so
            // TruckTypeList may still be empty when the view first binds.
            LoadLists();
            LoadActions();
        }
        #endregion

        #region Methods

        private void Select()
        {
            // Without a selection the dialog stays open, so Select never closes with a null
            // SelectedWorkOrder.
            if (SelectedWorkOrder == null)
                return;

            Controller.CloseViewForModel(this);
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, false, (a, o) =>
            {
                // Reading Result waits for the controller action; the cast yields null when it
                // returns something other than a ViewResult, and then no refresh hook is attached.
                var result = Controller.Action("Dispatch", "WorkOrderAddModal", new { customerId = CustomerId }).Result as ViewResult;
                if (result != null) result.ViewClosed += (s, e) =>
                {
                    RefreshData();
                };
            }, iconName: "CODE.Framework-Icon-Add", displayPriority: 10000));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a, o) =>
            {
                // SelectedWorkOrder.Id is dereferenced here; the canBeExecuted guard below keeps
                // the action disabled while nothing is selected.
                var result = Controller.Action("Dispatch", "WorkOrderEditModal", new { workOrderId = SelectedWorkOrder.Id, customerId = CustomerId }).Result as ViewResult;
                if (result != null) result.ViewClosed += (s, e) =>
                {
                    RefreshData();
                };
            }, canBeExecuted: (a, o) => SelectedWorkOrder != null, iconName: "CODE.Framework-Icon-Edit", displayPriority: 10000));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text, false, (a, o) =>
            {
                Select();
            }, iconName: "CODE.Framework-Icon-ClosePane", displayPriority: 10000));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) =>
            {
                this.Cancel(null);
            }, iconName: "CODE.Framework-Icon-ClosePane", displayPriority: 10000));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) =>
            {
                // Closes the dialog like Select does, but without requiring a selection.
                Controller.CloseViewForModel(this);
            }, iconName: "CODE.Framework-Icon-ClosePane", displayPriority: 10000));
        }

        private void LoadLists()
        {
            LoadWorkOrderStatusList();
            LoadTruckTypes();
        }

        private static GetTruckTypeListResponse GetTruckTypeList(GetTruckTypeListRequest request)
        {
            // A null service result is replaced by a populated default response, so callbacks can
            // test Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckTypeList(request), false) as GetTruckTypeListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTruckTypeListResponse>();

            return response;
        }

        private void LoadTruckTypes()
        {
            // The service call runs on a worker; the callback receives its response and either
            // fills the list or reports FailureInformation.
            AsyncWorker.Execute(() => GetTruckTypeList(new GetTruckTypeListRequest()), response =>
            {
                if (response.Success)
                    SetTruckTypeCollection(response.TruckTypes);
                else
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
            }, this);
        }

        private void SetTruckTypeCollection(IEnumerable<TruckTypeInformation> truckTypeCollection)
        {
            TruckTypeList.Clear();
            // Duplicate ids keep only their first occurrence before sorting by Description; ids A,
            // B, A with descriptions "y", "x", "z" give two entries: B ("x"), then A ("y").
            foreach (var truckTypeInformation in truckTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                var dataModel = new TruckTypeDataViewModel();
                Mapper.Map(truckTypeInformation, dataModel);
                TruckTypeList.Add(dataModel);
            }
        }

        private void LoadWorkOrderStatusList()
        {
            foreach (var workOrderStatus in WorkOrderStatuses)
                WorkOrderStatusList.Add(new EnumExtendedClass<WorkOrderStatus>(workOrderStatus.ItemType));
        }

        void SetWorkOrderCollection(IEnumerable<WorkOrderTripRelatedListInformation> workOrderCollection)
        {
            WorkOrderCollection.Clear();

            // The grid is cleared before this check, so an empty result blanks the list and shows
            // the NoData message; SelectedWorkOrder is left as it was.
            if (!workOrderCollection.Any())
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoData));
                return;
            }

            // Deduplicated by Id, keeping the first row per id, then ordered by WorkOrderDate so
            // the earliest work order comes first.
            foreach (var wo in workOrderCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.WorkOrderDate))
            {
                WorkOrderForTripListDataViewModel workOrderDataModel = new WorkOrderForTripListDataViewModel();
                Mapper.Map(wo, workOrderDataModel);
                WorkOrderCollection.Add(workOrderDataModel);
            }

            // Selecting the first row goes through the setter, so the actions are re-evaluated as
            // well.
            SelectedWorkOrder = WorkOrderCollection.FirstOrDefault();
        }

        private static GetWorkOrdersForTripPlanningResponse GetWorkOrdersForTripPlanning(GetWorkOrdersForTripPlanningRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetWorkOrdersForTripPlanning(request), false) as GetWorkOrdersForTripPlanningResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetWorkOrdersForTripPlanningResponse>();

            return response;
        }

        private void ShowAllMethod()
        {
            AsyncWorker.Execute(() =>
            {
                var request = new GetWorkOrdersForTripPlanningRequest { SourceYardIds = new List<Guid> { _loadedYardId } };
                // Only statuses the user ticked are sent; with none ticked the list is empty.
                request.Statuses = WorkOrderStatusList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();
                // Sends an empty list when AllTruckTypes is set or no filter is chosen; otherwise
                // it sends just the chosen type's Id.
                request.TruckTypes = AllTruckTypes ? new List<Guid>() : SelectedTruckTypeFilter != null ? new List<Guid> { SelectedTruckTypeFilter.Id } : new List<Guid>();
                request.Current = IsCurrent;
                request.Future = IsFuture;
                request.Past = IsPast;
                request.RequestedTripId = _loadedTripId;
                // Only this request sets SkipSessionValidation; the search request leaves it
                // unset.
                request.SkipSessionValidation = true;
                return GetWorkOrdersForTripPlanning(request);
            }, response =>
            {
                if (response.Success)
                    SetWorkOrderCollection(response.WorkOrders);
                else
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
            }, this);
        }

        private static SearchWorkOrderForTripResponse SearchWorkOrderForTrip(SearchWorkOrderForTripRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchWorkOrderForTrip(request), false) as SearchWorkOrderForTripResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SearchWorkOrderForTripResponse>();

            return response;
        }

        private void TriggerSearchMethod()
        {
            // Blank or whitespace-only text triggers no search.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            var terms = SearchString.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // Terms of one character are dropped: "a pump 7" splits into three terms, only "pump"
            // survives, the counts differ, so SearchString becomes "pump" and the user is
            // notified; "a b" leaves nothing and the method returns after the notification.
            var longerThanOne = terms.Where(t => t.Trim().Length > 1).ToArray();
            if (terms.Count != longerThanOne.Length)
            {
                SearchString = string.Join(" ", longerThanOne);
                Controller.Notification("Single letters will be ignored in the search");
                if (longerThanOne.Length == 0)
                    return;
            }

            AsyncWorker.Execute(() =>
            {
                // SearchString is read inside the worker, so it picks up the value already trimmed
                // of single letters above.
                var request = new SearchWorkOrderForTripRequest { SearchText = SearchString };
                request.SourceYardIds = new List<Guid> { _loadedYardId };
                request.Statuses = WorkOrderStatusList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();
                request.TruckTypes = AllTruckTypes ? new List<Guid>() : SelectedTruckTypeFilter != null ? new List<Guid> { SelectedTruckTypeFilter.Id } : new List<Guid>();
                // Unlike ShowAllMethod, this request does not send the Past flag.
                request.Current = IsCurrent;
                request.Future = IsFuture;
                request.RequestedTripId = _loadedTripId;
                return SearchWorkOrderForTrip(request);
            }, response =>
            {
                if (response.Success)
                    SetWorkOrderCollection(response.WorkOrders);
                else
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
            }, this);
        }

        internal override void ShowAll()
        {
            // Base-class hook for listing everything that matches the filters, without search
            // text.
            ShowAllMethod();
        }

        internal override void TriggerSearch()
        {
            // Base-class hook for a text search; the trimming and validation happen in
            // TriggerSearchMethod.
            TriggerSearchMethod();
        }

        /// <summary>
        /// Left empty, so the base-class call does nothing for this dialog.
        /// </summary>
        internal override void ShowAllParent()
        {
        }

        #endregion

    }
}
