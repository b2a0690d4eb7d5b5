/*
 * Loads two lists for trip planning and keeps one selection in each: the unplanned work orders of
 * the current yard, and the trips, either those named in TripIds or the yard's trips between
 * StartDate and EndDate. The constructor stores the trip ids and the selected id before it calls
 * RefreshData, because RefreshData reads both. RefreshData starts two separate AsyncWorker calls,
 * so the work order list and the trip list can arrive in either order. Each call replaces its own
 * collection and resets its own selection. Every change of selection re-evaluates the actions,
 * which is what enables Assign and Edit. Add and Edit open other screens and reload both lists
 * when those screens close.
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
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Trip planning screen: the current yard's work orders not yet on a trip, and its trips in a
    /// quick-date range (or the trips given by id), ordered by day. Assigning adds the selected
    /// work order to the selected trip's LoadedWorkOrders; the trip row then removes it here and
    /// sends the new trip link through UpdateWorkOrderTripInfo.
    /// </summary>
    public class TripPlanViewModel : ViewModel
    {
        /// <summary>
        /// These are backing fields. Each setter below raises its change notification, and the two
        /// selection setters also re-evaluate the actions.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        private QuickDate _selectedQuickDate;
        private DispatchTripListDataViewModel _selectedTrip;
        private WorkOrderForTripListDataViewModel _selectedWorkOrder;

        public TripPlanViewModel(bool isModal) : this(isModal, null, Guid.Empty)
        {
        }

        /// <param name="tripIds">the trips to show; null shows the trips between StartDate and EndDate</param>
        /// <param name="selectedId">the trip selected once they are loaded</param>
        protected TripPlanViewModel(bool isModal, List<Guid> tripIds, Guid selectedId)
        {
            // Both ids are stored before RefreshData runs at the end of the constructor.
            // RefreshData picks its trip query by TripIds, and SetTrips looks up SelectedId.
            TripIds = tripIds;
            SelectedId = selectedId;
            // The quick dates are created with this model passed in, and ThisWeek is selected,
            // before the first RefreshData call reads StartDate and EndDate.
            QuickDates = new ObservableCollection<QuickDate>(new QuickDate().GetDefaultList(this));
            SelectedQuickDate = QuickDates.FirstOrDefault(qd => qd.QdType == QuickDateType.ThisWeek);
            // The actions are registered before any data arrives. Their can-execute checks read
            // SelectedTrip and SelectedWorkOrder, which stay null until the loads finish.
            LoadActions();
            RefreshData();
        }

        /// <summary>
        /// Null makes RefreshData use the date-range query. Any list, even an empty one, makes it
        /// use the query by id.
        /// </summary>
        public List<Guid> TripIds { get; }

        /// <summary>
        /// This is Guid.Empty when the model is built through the single-argument constructor.
        /// SetTrips then falls back to the first trip, unless a trip has an empty id.
        /// </summary>
        public Guid SelectedId { get; }

        /// <summary>
        /// The property is get-only: RefreshData clears and refills this same instance, so bound
        /// lists follow a reload while the property itself never changes.
        /// </summary>
        public ObservableCollection<WorkOrderForTripListDataViewModel> AvailableWorkOrders { get; } = new ObservableCollection<WorkOrderForTripListDataViewModel>();

        /// <summary>
        /// SetTrips fills this single instance in day order.
        /// </summary>
        public ObservableCollection<DispatchTripListDataViewModel> Trips { get; } = new ObservableCollection<DispatchTripListDataViewModel>();

        public WorkOrderForTripListDataViewModel SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }
            set
            {
                _selectedWorkOrder = value;
                // The actions are re-evaluated here because Assign needs both a trip and a work
                // order, and Edit needs a trip.
                InvalidateAllActions();
                NotifyChanged("SelectedWorkOrder");
            }
        }

        public DispatchTripListDataViewModel SelectedTrip
        {
            get { return _selectedTrip; }
            set
            {
                _selectedTrip = value;
                InvalidateAllActions();
                NotifyChanged("SelectedTrip");
            }
        }

        public ObservableCollection<QuickDate> QuickDates { get; set; }

        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                // The new quick date is flagged IsSelected, but the previously selected one is not
                // reset here.
                _selectedQuickDate.IsSelected = true;
                NotifyChanged("SelectedQuickDate");
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyChanged("StartDate");
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyChanged("EndDate");
            }
        }

        private void LoadActions()
        {
            // Refresh reloads both lists and has no can-execute check.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Refresh), false, (a, o) => RefreshData(), brushResourceKey: "CODE.Framework-Icon-Refresh"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Assign), false, (a, o) =>
            {
                // Assign moves the row object itself into the trip's LoadedWorkOrders, then clears
                // the selection, which disables Assign until another work order is picked.
                SelectedTrip.LoadedWorkOrders.Add(SelectedWorkOrder);
                SelectedWorkOrder = null;
            }, (a, o) => SelectedTrip != null && SelectedWorkOrder != null, brushResourceKey: "CODE.Framework-Icon-Link"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddNew), false, (a, o) =>
            {
                // Result is read synchronously. When it is not a ViewResult, no close handler is
                // attached, and the lists are not reloaded after a trip is added.
                var view = Controller.Action("Dispatch", "TripAdd", new { yardId = YardOptions.YardId }).Result as ViewResult;
                if (view != null) view.ViewClosed += (s, e) => RefreshData();
            }, brushResourceKey: "CODE.Framework-Icon-Add"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false, (a, o) =>
            {
                // The trip id is passed with skipLock false. Closing the editor reloads both
                // lists, so edits made there show here.
                var view = Controller.Action("Dispatch", "TripEdit", new { id = SelectedTrip.Id, skipLock = false }).Result as ViewResult;
                if (view != null) view.ViewClosed += (s, e) => RefreshData();
            }, (a, o) => SelectedTrip != null, brushResourceKey: "CODE.Framework-Icon-Edit"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        /// <summary>
        /// Reloads the work orders to plan (every unassigned one of the yard, whatever its date)
        /// and the trips.
        /// </summary>
        public void RefreshData()
        {
            // Both queries are limited to the current yard, which is read once here.
            var yards = new List<Guid> { YardOptions.YardId };
            // The first delegate calls the service and the second handles the response, with this
            // model passed as the last argument.
            AsyncWorker.Execute(() => GetWorkOrdersForTripPlanning(new GetWorkOrdersForTripPlanningRequest { WorkOrderUnassigned = true, Current = true, Future = true, Past = true, SourceYardIds = yards, SkipSessionValidation = true }), response =>
            {
                // A failed load returns before Clear, so the previous work orders stay listed.
                if (!response.Success)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                    return;
                }
                AvailableWorkOrders.Clear();
                foreach (var workOrder in response.WorkOrders)
                    AvailableWorkOrders.Add(WorkOrderRow(workOrder));
                // This is null when the list is empty, which leaves Assign disabled.
                SelectedWorkOrder = AvailableWorkOrders.FirstOrDefault();
            }, this);

            // The trip load starts without waiting for the work order load, so neither list waits
            // for the other.
            if (TripIds != null)
                AsyncWorker.Execute(() => GetTripsById(new GetTripsByIdRequest { TripIds = TripIds, SkipSessionValidation = true }), response =>
                {
                    // The by-id response carries its work orders in WorkOrders. On failure the
                    // error is shown and the current trips stay.
                    if (response.Success) SetTrips(response.Trips.Select(t => TripRow(t, t.TripStatus, t.WorkOrders)));
                    else MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
            else
                AsyncWorker.Execute(() => GetTripList(new GetTripListRequest { StartDate = StartDate, EndDate = EndDate, YardIds = yards, GetFullWorkOrders = true, SkipSessionValidation = true }), response =>
                {
                    // The range response carries its work orders in FullWorkOrders, which are
                    // filled because the request sets GetFullWorkOrders.
                    if (response.Success) SetTrips(response.Trips.Select(t => TripRow(t, t.TripStatus, t.FullWorkOrders)));
                    else MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        private void SetTrips(IEnumerable<DispatchTripListDataViewModel> trips)
        {
            Trips.Clear();
            // A trip with no BeginDate sorts by its DateCreated, and equal dates fall back to
            // TripNumber. Example: trip 12 created Monday with no begin date, trip 7 beginning
            // Tuesday and trip 5 beginning Tuesday come out as 12, 5, 7.
            foreach (var trip in trips.OrderBy(t => t.BeginDate ?? t.DateCreated).ThenBy(t => t.TripNumber))
                Trips.Add(trip);
            // The trip matching SelectedId wins. Otherwise the first trip in order is selected, or
            // null when the list is empty.
            SelectedTrip = Trips.FirstOrDefault(t => t.Id == SelectedId) ?? Trips.FirstOrDefault();
        }

        /// <summary>
        /// A trip row with the work orders already on it; these are added unapproved, so the row
        /// does not send them again.
        /// </summary>
        private DispatchTripListDataViewModel TripRow(object trip, int status, IEnumerable<WorkOrderTripRelatedListInformation> workOrders)
        {
            var row = new DispatchTripListDataViewModel(this);
            // The trip parameter is typed object because the two trip queries return different
            // types. Mapper.Map copies the matching properties, and the status comes in separately
            // so it can be cast to TripStatus.
            Mapper.Map(trip, row);
            row.TripStatus = (TripStatus)status;
            foreach (var workOrder in workOrders)
            {
                var workOrderRow = WorkOrderRow(workOrder);
                // Approved is set before the Add, so the work order is already unapproved when it
                // joins LoadedWorkOrders.
                workOrderRow.Approved = false;
                row.LoadedWorkOrders.Add(workOrderRow);
            }
            return row;
        }

        private static WorkOrderForTripListDataViewModel WorkOrderRow(WorkOrderTripRelatedListInformation workOrder)
        {
            // Both the available list and each trip's loaded list are built by this method, so
            // they hold the same row type and Assign can move a row from one to the other.
            var row = new WorkOrderForTripListDataViewModel();
            Mapper.Map(workOrder, row);
            return row;
        }

        public void UpdateWorkOrderTripInfo(List<WorkOrderTripQuickInformation> workOrders)
        {
            // This call runs synchronously on the caller's thread, unlike the loads. The response
            // is only checked for failure, and nothing is reloaded afterwards.
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                service.UpdateWorkOrderTripInfo(new UpdateWorkOrderTripInfoRequest { WorkOrders = workOrders, SkipSessionValidation = true })) as UpdateWorkOrderTripInfoResponse
                ?? ServiceHelper.PopulateNullResponse<UpdateWorkOrderTripInfoResponse>();
            if (!response.Success)
                MessageBoxHelper.ShowError(response.FailureInformation);
        }

        /// <summary>
        /// The three static query helpers share one pattern: a null or mismatched service result is
        /// replaced by PopulateNullResponse, so the handlers in RefreshData get a response object
        /// to read Success from instead of null.
        /// </summary>
        private static GetWorkOrdersForTripPlanningResponse GetWorkOrdersForTripPlanning(GetWorkOrdersForTripPlanningRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetWorkOrdersForTripPlanning(request)) as GetWorkOrdersForTripPlanningResponse ?? ServiceHelper.PopulateNullResponse<GetWorkOrdersForTripPlanningResponse>();
        }

        private static GetTripListResponse GetTripList(GetTripListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTripList(request)) as GetTripListResponse ?? ServiceHelper.PopulateNullResponse<GetTripListResponse>();
        }

        private static GetTripsByIdResponse GetTripsById(GetTripsByIdRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTripsById(request)) as GetTripsByIdResponse ?? ServiceHelper.PopulateNullResponse<GetTripsByIdResponse>();
        }
    }
}
