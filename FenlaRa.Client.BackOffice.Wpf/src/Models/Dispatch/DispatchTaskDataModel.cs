/*
 * A WPF view model for one task within a dispatch trip. It holds the task's work order, from/to
 * locations, route, containers, status, mileage and states. Property setters fan change
 * notifications out to the derived display properties that read them, so bound views refresh. The
 * optional parent EditTaskForTripViewModel is told when the task type changes and supplies the
 * state list for LoadStates; with no parent, both steps are skipped. A work order arrives either
 * through the lookup command, which opens a lookup view and applies its choice when that view
 * closes, or through LoadWorkOrder, which fetches one by id from the back-office service; both
 * paths finish in SetWorkOrder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class DispatchTaskDataModel : StandardViewModel
    {
        public List<string> ContainerNumbers { get; set; }
        public decimal? ExpectedDurationInMinutes { get; set; }
        /// <summary>
        /// Computed on every read from the name of the current TaskStatus. Bindings refresh only
        /// because the TaskStatus setter raises a change for this property name.
        /// </summary>
        public SolidColorBrush TaskStatusBrushColor
        {
            get { return EnumeratedColorHelper.GetEnumeratedColor(typeof(TaskStatus), TaskStatus.ToString()); }
        }
        public string WorkOrderContainerTypeDisplay { get; set; }
        public string WorkOrderCommodityTypeDisplay { get; set; }
        public ViewAction WorkOrderLookupCommand { get; set; }

        public bool NotesSaved;
        /// <summary>
        /// Invoked with null event args whenever FromCustomerLocation or FromYardLocation is
        /// assigned, even to the same value, but not when FromLocation is assigned.
        /// </summary>
        public EventHandler OnFromLocationChanged;

        /// <summary>
        /// Parent is assigned before TaskType, so a task built with a parent already runs the
        /// TaskType setter's parent path (notification plus Parent.UpdateTotals) during
        /// construction. Id gets a new Guid on every instance.
        /// </summary>
        public DispatchTaskDataModel(EditTaskForTripViewModel parent = null)
        {
            Parent = parent;
            Id = Guid.NewGuid();
            DispatchTripId = Guid.Empty;
            TripNumber = 0;
            WorkOrderId = Guid.Empty;
            WorkOrderNumber = 0;
            DispatchTaskFunctionId = Guid.Empty;
            TaskType = InternalTaskType.Load_container;
            Sequence = 1;
            FromLocationId = Guid.Empty;
            ToLocationId = Guid.Empty;
            FromLocation = string.Empty;
            ToLocation = string.Empty;
            Notes = string.Empty;
            ContainersDisplay = new List<string>();
            ContainerTypes = new List<string>();
            Commodities = new List<string>();
            WorkOrderContainerTypeDisplay = string.Empty;
            WorkOrderCommodityTypeDisplay = string.Empty;
            ContainerXLinks = new ObservableCollection<DispatchTaskContainerXLinkInformation>();
            TaskStatus = TaskStatus.Future_Scheduled;
            RouteId = null;
            ExpectedTaskSite = ExpectedTaskSite.Any;
            StartingMileage = 0;
            EndingMileage = 0;
            StartingState = AbbreviatedUSTerritoriesandStates.Select_a_state;
            EndingState = AbbreviatedUSTerritoriesandStates.Select_a_state;
            ExpectedDurationInMinutes = 0;
            ContainerNumbers = new List<string>();

            // The handler is attached to the collection instance created just above. A collection
            // assigned later through the ContainerXLinks setter is not subscribed here.
            ContainerXLinks.CollectionChanged += OnCollectionChanged;
            // The label comes from the text options under WorkOrderLookup. Executing the command
            // runs WorkOrderLookup, which opens the lookup view.
            WorkOrderLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.WorkOrderLookup), false,
            (a, o) => WorkOrderLookup());
        }

        private int _sequence;
        public int Sequence
        {
            get { return _sequence; }
            set
            {
                _sequence = value;
                NotifyChanged("Sequence");
                // ArrowVisibility is derived from Sequence, so it has to be re-raised whenever
                // Sequence changes.
                NotifyChanged("ArrowVisibility");
            }
        }

        public Guid Id { get; set; }
        public Guid DispatchTripId { get; set; }
        public Guid WorkOrderId { get; set; }
        public Int64 WorkOrderNumber { get; set; }
        public ExpectedTaskSite ExpectedTaskSite { get; set; }

        public Guid FromLocationId { get; set; }
        public Guid ToLocationId { get; set; }

        private RouteDataViewModel _route;
        /// <summary>
        /// Assigning a route copies its Id and Name into RouteId and RouteName and overwrites
        /// EstimatedDurationInMinutes. Clearing it with null empties RouteId and RouteName but
        /// leaves the last duration in place. Only RouteName raises a change here; RouteId is a
        /// plain auto-property.
        /// </summary>
        public RouteDataViewModel Route
        {
            get { return _route; }
            set
            {
                _route = value;
                if (_route == null)
                {
                    RouteId = null;
                    RouteName = null;
                }
                else
                {
                    RouteId = _route.Id;
                    RouteName = _route.Name;
                    EstimatedDurationInMinutes = _route.EstimatedDurationInMinutes;
                }
                NotifyChanged("RouteName");
            }
        }
        public Guid? RouteId { get; set; }
        private decimal _estimatedDurationInMinutes;
        public decimal EstimatedDurationInMinutes
        {
            get { return _estimatedDurationInMinutes; }
            set
            {
                _estimatedDurationInMinutes = value;
                NotifyChanged("EstimatedDurationInMinutes");
            }
        }
        public string RouteName { get; set; }

        private string _fromCustomerLocation;
        /// <summary>
        /// Also raises FromDisplayLocation, which falls back to this value when there is no yard
        /// location, and invokes the OnFromLocationChanged callback.
        /// </summary>
        public string FromCustomerLocation
        {
            get { return _fromCustomerLocation; }
            set
            {
                _fromCustomerLocation = value;
                NotifyChanged("FromCustomerLocation");
                NotifyChanged("FromDisplayLocation");
                if (OnFromLocationChanged != null)
                {
                    OnFromLocationChanged(this, null);
                }
            }
        }

        private string _toCustomerLocation;
        public string ToCustomerLocation
        {
            get { return _toCustomerLocation; }
            set
            {
                _toCustomerLocation = value;
                NotifyChanged("ToCustomerLocation");
                NotifyChanged("ToDisplayLocation");
            }
        }

        /// <summary>
        /// Raises its own change notification, then the OnFromLocationChanged callback, in the same
        /// way as FromCustomerLocation.
        /// </summary>
        private string _fromYardLocation;
        public string FromYardLocation
        {
            get { return _fromYardLocation; }
            set
            {
                _fromYardLocation = value;
                NotifyChanged("FromYardLocation");
                if (OnFromLocationChanged != null)
                {
                    OnFromLocationChanged(this, null);
                }
            }
        }

        private string _toYardLocation;
        public string ToYardLocation
        {
            get { return _toYardLocation; }
            set
            {
                _toYardLocation = value;
                NotifyChanged("ToYardLocation");
                NotifyChanged("ToDisplayLocation");
            }
        }

        private string _fromLocation;
        public string FromLocation
        {
            get { return _fromLocation; }
            set
            {
                _fromLocation = value;
                NotifyChanged("FromLocation");
                NotifyChanged("FromDisplayLocation");
            }
        }

        private string _toLocation;
        public string ToLocation
        {
            get { return _toLocation; }
            set
            {
                _toLocation = value;
                NotifyChanged("ToLocation");
            }
        }

        private InternalTaskType _taskType;
        /// <summary>
        /// The value is always stored. The ContainerSelectVisibility notification and
        /// Parent.UpdateTotals run only when a parent is attached.
        /// </summary>
        public InternalTaskType TaskType
        {
            get { return _taskType; }
            set
            {
                _taskType = value;
                if (Parent == null) return;
                NotifyChanged("ContainerSelectVisibility");
                Parent.UpdateTotals();
            }
        }

        public Guid TaskTypeId { get; set; }
        public string Notes { get; set; }
        public Guid DispatchTaskFunctionId { get; set; }
        public Int64 TripNumber { get; set; }

        public EditTaskForTripViewModel Parent;

        private ObservableCollection<DispatchTaskContainerXLinkInformation> _containerXLinks;
        public ObservableCollection<DispatchTaskContainerXLinkInformation> ContainerXLinks
        {
            get { return _containerXLinks; }
            set
            {
                _containerXLinks = value;
                NotifyChanged("ContainerXLinks");
                NotifyChanged("ContainerDisplay");
            }
        }
        public List<string> ContainersDisplay { get; set; }

        private string _containerdisplay;

        /// <summary>
        /// Built from two sources on every read, with ContainerXLinks taking priority over
        /// ContainersDisplay. For example, ContainersDisplay ["A","B"] gives "2 Assigned"; adding
        /// one link whose Container is "C" changes the result to "C". A single link with an empty
        /// Container keeps the earlier "2 Assigned". With both sources empty, the result is an
        /// empty string.
        /// </summary>
        public string ContainerDisplay
        {
            get
            {
                string returnstring = string.Empty;

                if (ContainersDisplay.Any())
                {
                    var containerCount = ContainersDisplay.Count();
                    if (containerCount == 1)
                    {
                        returnstring = ContainersDisplay.First();
                    }
                    else
                    {
                        returnstring = string.Format("{0} Assigned", containerCount);
                    }
                }

                if (ContainerXLinks.Any())
                {
                    var tct = ContainerXLinks.Count();
                    if (tct == 1 && !string.IsNullOrEmpty(ContainerXLinks.First().Container))
                    {
                        returnstring = ContainerXLinks.First().Container;
                    }
                    else if (tct > 1)
                    {
                        returnstring = string.Format("{0} Assigned", tct);
                    }
                }
                return returnstring;
            }
            set
            {
                _containerdisplay = value;
            }
        }

        public List<string> ContainerTypes { get; set; }

        /// <summary>
        /// With no types the result is an empty string, one type yields its own text, and three
        /// types yield "3 Assigned". This reads the list without null checks, so ContainerTypes
        /// must not be null; the constructor sets it to an empty list.
        /// </summary>
        public string ContainerTypesDisplay
        {
            get
            {
                string returnstring = string.Empty;

                if (ContainerTypes.Any())
                {
                    var containerTypeCount = ContainerTypes.Count();
                    if (containerTypeCount == 1)
                    {
                        returnstring = ContainerTypes.First();
                    }
                    else
                    {
                        returnstring = string.Format("{0} Assigned", containerTypeCount);
                    }
                }
                return returnstring;
            }
        }

        public List<string> Commodities { get; set; }

        /// <summary>
        /// Follows the same rule as ContainerTypesDisplay: empty list gives empty text, one item
        /// gives that item, more give "n Assigned". Commodities must not be null.
        /// </summary>
        public string CommoditiesDisplay
        {
            get
            {
                string returnstring = string.Empty;

                if (Commodities.Any())
                {
                    var commodityCount = Commodities.Count();
                    if (commodityCount == 1)
                    {
                        returnstring = Commodities.First();
                    }
                    else
                    {
                        returnstring = string.Format("{0} Assigned", commodityCount);
                    }
                }
                return returnstring;
            }
        }

        private TaskStatus _taskStatus;
        /// <summary>
        /// Every property derived from the status (display text, brush and completed visibility) is
        /// re-raised here, because none of them has its own setter.
        /// </summary>
        public TaskStatus TaskStatus
        {
            get { return _taskStatus; }
            set
            {
                _taskStatus = value;
                NotifyChanged("TaskStatus");
                NotifyChanged("TaskStatusDisplay");
                NotifyChanged("TaskStatusBrushColor");
                NotifyChanged("IsCompletedVisibility");
            }
        }

        public string TaskStatusDisplay
        {
            get
            {
                // Underscores in the enum name become spaces, so Future_Scheduled displays as
                // "Future Scheduled".
                return TaskStatus.ToString().Replace('_', ' ');
            }
        }

        public decimal StartingLatitude { get; set; }
        public decimal StartingLongitude { get; set; }
        public decimal EndingLatitude { get; set; }
        public decimal EndingLongitude { get; set; }

        public List<TaskStatus> StatusList
        {
            // A new list is built from EnumSupport on every read, for binding a selector.
            get { return EnumSupport.GetEnumForBinding<TaskStatus>().Select(items => items.ItemType).ToList(); }
        }

        public List<InternalTaskType> TypeList
        {
            get { return EnumSupport.GetEnumForBinding<InternalTaskType>().Select(items => items.ItemType).ToList(); }
        }

        public bool IsNewTrip;

        public Visibility ArrowVisibility
        {
            get
            {
                // The first task in a trip, and any sequence at or below 1, shows no arrow.
                // Sequence 2 shows one.
                if (Sequence <= 1) return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public Guid RelatedYardId { get; set; }

        public Visibility ContainerSelectVisibility
        {
            get
            {
                // For Travel the selector is Hidden rather than Collapsed, so it keeps its layout
                // space. Every other task type shows it.
                if (TaskType != InternalTaskType.Travel) return Visibility.Visible;
                return Visibility.Hidden;
            }
        }

        public Visibility IsCompletedVisibility
        {
            get
            {
                if (TaskStatus == TaskStatus.Completed) return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public string ToDisplayLocation
        {
            get
            {
                // A non-empty yard location wins. With both values empty or null, this returns
                // ToCustomerLocation, which may itself be null.
                if (!string.IsNullOrEmpty(ToYardLocation)) return ToYardLocation;
                return ToCustomerLocation;
            }
        }

        public string FromDisplayLocation
        {
            get
            {
                // Same rule as ToDisplayLocation: a non-empty yard location wins over the customer
                // location.
                if (!string.IsNullOrEmpty(FromYardLocation)) return FromYardLocation;
                return FromCustomerLocation;
            }
        }

        public int StartingMileage { get; set; }
        public int EndingMileage { get; set; }

        public AbbreviatedUSTerritoriesandStates StartingState { get; set; }
        public AbbreviatedUSTerritoriesandStates EndingState { get; set; }

        public override string Number1
        {
            get
            {
                // The label is looked up with First, which throws InvalidOperationException if no
                // text entry carries this binding code. With a label "WO" and work order 1234, the
                // result is "WO: 1234".
                return string.Format(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.WorkOrder).Text + ": {0}", WorkOrderNumber);
            }
        }
        public override string Text1
        {
            get
            {
                // Shows the raw enum name, underscores included, unlike TaskStatusDisplay.
                return TaskType.ToString();
            }
        }
        public override string Text2
        {
            get
            {
                return string.Format(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FromPlaceHolderLocation).Text + ": {0}", FromLocation);
            }
        }
        public override string Text3
        {
            get
            {
                return string.Format(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ToPlaceHolderLocation).Text + ": {0}", ToLocation);
            }
        }
        public override string Text4
        {
            get
            {
                return string.Format(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SequenceNumber).Text + ": {0}", Sequence);
            }
        }
        public override string Text5
        {
            get
            {
                // Shows the label followed by " #: " and the count of container types, for example
                // "Type #: 2" when the label is "Type".
                return string.Format(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContainerType).Text + " #: {0}", ContainerTypes.Count);
            }
        }

        /// <summary>
        /// Reassigning the property to itself runs its setter, which raises ContainerXLinks and
        /// ContainerDisplay. That is how adding or removing a link refreshes the container summary.
        /// </summary>
        public void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ContainerXLinks = ContainerXLinks;
        }

        private void RemoveTask()
        {
            // Marks the task Cancelled through the TaskStatus setter, so the status text, brush
            // and completed visibility all refresh.
            TaskStatus = TaskStatus.Cancelled;
        }

        private WorkOrderForTripListDataViewModel _selectedWorkOrder;
        /// <summary>
        /// A null value is stored but changes nothing else and raises no notification. A non-null
        /// work order copies its number and id into this task. Only SelectedWorkOrder and
        /// WorkOrderNumber are announced; WorkOrderId changes silently.
        /// </summary>
        public WorkOrderForTripListDataViewModel SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }
            set
            {
                _selectedWorkOrder = value;
                if (_selectedWorkOrder == null) return;
                WorkOrderNumber = _selectedWorkOrder.WorkOrderNumber;
                WorkOrderId = _selectedWorkOrder.Id;
                NotifyChanged("SelectedWorkOrder");
                NotifyChanged("WorkOrderNumber");
            }
        }

        private void WorkOrderLookup()
        {
            // The result is handled asynchronously: GetWorkOrderClosed runs when the opened view
            // closes, not when this method returns.
            var results = new ViewResultEventSinks();
            results.ViewClosed += GetWorkOrderClosed;
            // Passes RelatedYardId and DispatchTripId to the Customer controller action as an
            // anonymous object.
            Controller.Action("Customer", "CustomerLookupWorkOrderLookupTripData",
                new { RelatedYardId, DispatchTripId }, results);
        }

        /// <summary>
        /// Returns without change if the closed view's model is not a CustomerLookupViewModel, if
        /// it has no trip work-order child, or if that child was cancelled. When this task already
        /// has a work order (non-empty WorkOrderId), the user is asked before it is replaced, and
        /// only a Yes answer applies the new one.
        /// </summary>
        private void GetWorkOrderClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerLookupViewModel;
            if (viewModel == null) return;

            var child = viewModel.WorkOrderLookupForTripViewModel;
            if (child == null || child.IsCancel) return;
            if (WorkOrderId != Guid.Empty)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.QuestionOverwriteWorkOrder).Text, "",
                    MessageBoxButtons.YesNo, MessageBoxImages.Question,
                    r =>
                    {
                        if (r.ModelMessageBox.Result != MessageBoxResults.Yes) return;
                        SetWorkOrder(child.SelectedWorkOrder);
                    });
            }
            else
            {
                SetWorkOrder(child.SelectedWorkOrder);
            }
        }

        /// <summary>
        /// Null is ignored, so a lookup closed with nothing selected leaves the current work order
        /// untouched.
        /// </summary>
        private void SetWorkOrder(WorkOrderForTripListDataViewModel wo)
        {
            if (wo == null) return;
            SelectedWorkOrder = wo;
        }

        /// <summary>
        /// Makes a synchronous service call by id. On success, the contract record is converted to
        /// the list view model type and applied through SetWorkOrder. Otherwise, the response's
        /// failure information is shown as an error.
        /// </summary>
        public void LoadWorkOrder(Guid id)
        {
            var scd = GetWorkOrderQuickForTrip(new GetWorkOrderQuickForTripRequest {WorkOrderId = id});
            if(scd.Success)
                SetWorkOrder(scd.WorkOrder.ConvertToType<WorkOrderTripRelatedListInformation,WorkOrderForTripListDataViewModel>());
            else
            {
                MessageBoxHelper.ShowError(scd.FailureInformation);
            }
        }

        private static GetWorkOrderQuickForTripResponse GetWorkOrderQuickForTrip(GetWorkOrderQuickForTripRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var res =
                serviceHelper.Call<IBackOfficeService>(
                    service => service.GetWorkOrderQuickForTrip(request), false)
                    as GetWorkOrderQuickForTripResponse;

            if (res == null)
                res = ServiceHelper.PopulateNullResponse<GetWorkOrderQuickForTripResponse>();
            return res;
        }

        /// <summary>
        /// Needs a parent, because the candidate states come from Parent.StateList. Each location
        /// id is tried as a customer location first and then as a yard location.
        /// </summary>
        public void LoadStates()
        {
            if (Parent == null) return;
            var fromCustLocation = DispatchHelper.GetCustomerLocation(FromLocationId);
            var fromYardLocation = DispatchHelper.GetYardLocation(FromLocationId);
            var toCustLocation = DispatchHelper.GetCustomerLocation(ToLocationId);
            var toYardLocation = DispatchHelper.GetYardLocation(ToLocationId);
            // The && binds tighter than ||, so this returns when either the from or the to
            // endpoint resolves to neither kind of location.
            if (fromCustLocation == null && fromYardLocation == null || toCustLocation == null && toYardLocation == null) return;
            string fromstate = fromCustLocation == null ? fromYardLocation.State : fromCustLocation.State;
            string tostate = toCustLocation == null ? toYardLocation.State : toCustLocation.State;

            // Matches the location's state text against the enum names case-insensitively. For
            // example, "tx" would match an entry named "TX".
            var fromplace =
                Parent.StateList.Where(i => string.Equals(i.ToString(), fromstate, StringComparison.InvariantCultureIgnoreCase)).ToList();
            // Fills the starting state only while it is still the Select_a_state default, so a
            // state already chosen is never overwritten. StartingState is an auto-property and
            // raises no change notification.
            if (fromplace.Any() && StartingState == AbbreviatedUSTerritoriesandStates.Select_a_state)
            {
                StartingState = fromplace.First(); 
            }

            var toplace =
                Parent.StateList.Where(i => string.Equals(i.ToString(), tostate, StringComparison.InvariantCultureIgnoreCase)).ToList();
            // Applies the same default-only rule to the ending state.
            if (toplace.Any() && EndingState == AbbreviatedUSTerritoriesandStates.Select_a_state)
            { 
                EndingState = toplace.First();
            }
        }
    }
}
