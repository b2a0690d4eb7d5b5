/*
 * Back-office service operations for dispatch trips: creating and editing trips, locking them for
 * editing, listing and searching, checking driver and truck availability, scheduling and merging.
 * A trip ties a yard, driver and truck to work orders and sequenced tasks. Saving a trip points
 * work orders at it and saves its tasks through DispatchSaveTask, and merging moves tasks and work
 * orders from other trips onto one. SaveTrip and ScheduleTrip ask DispatchLockCheck first and
 * refuse with DispatchLockedBy's message when it reports ItemIsLocked, while GetTripForEdit and
 * GetTripsById go through DispatchLockRecord. Queries are composed from DispatchTripFilter and
 * DispatchTripDates and projected by DispatchTripListOf or DispatchTripInfoOf.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.WorkOrder;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Dispatch Trip / Route
        /// <summary>
        /// Creates or updates a trip from request.Trip; request.TripId and request.TripStatus, when
        /// given, override the Id and status inside it. A new trip gets the next trip number, and
        /// an existing one is refused when the lock check reports it locked.
        /// </summary>
        public SaveTripResponse SaveTrip(SaveTripRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Trip;
                // An empty TripId is ignored, so the Id inside the trip decides.
                if (request.TripId.HasValue && request.TripId.Value != Guid.Empty) info.Id = request.TripId.Value;
                if (request.TripStatus.HasValue) info.TripStatus = request.TripStatus.Value;
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == info.Id);
                if (trip == null)
                {
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    // The nullable cast makes Max return null on an empty table, so the first trip
                    // gets number 1 and later ones the highest number plus one. The creator is
                    // info.CreatedByUserId unless that is empty.
                    trip = new DispatchTrip { Id = info.Id, DateCreated = DateTime.Now, CreatedByUserId = info.CreatedByUserId != Guid.Empty ? info.CreatedByUserId : DispatchRequestUser(request), TripNumber = (context.DispatchTrips.Max(t => (long?)t.TripNumber) ?? 0) + 1 };
                    context.DispatchTrips.Add(trip);
                }
                else if (DispatchLockCheck(trip, request, 0) == ItemLockEnum.ItemIsLocked)
                    return new SaveTripResponse { FailureInformation = DispatchLockedBy(context, trip, "Trip " + trip.TripNumber) };
                trip.YardId = info.YardId; trip.DriverId = info.DriverId; trip.TruckId = info.TruckId; trip.BeginDate = info.BeginDate; trip.EndDate = info.EndDate;
                // Completed when the flag is set or the status is Completed, so a set flag keeps
                // the trip completed whatever the status.
                trip.TripStatus = info.TripStatus; trip.IsCompleted = info.IsCompleted || info.TripStatus == (int)TripStatus.Completed;
                // Work orders listed on the trip are pointed at it. Ids not found are skipped, and
                // work orders already on the trip but not listed keep their TripId.
                foreach (var workOrder in info.WorkOrders ?? new List<WorkOrderTripRelatedListInformation>())
                {
                    var row = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == workOrder.Id);
                    if (row != null) row.TripId = trip.Id;
                }
                foreach (var task in info.Tasks ?? new List<DispatchTaskInformation>())
                {
                    // Each task is stamped with this trip before DispatchSaveTask adds or updates
                    // it and syncs its container links.
                    task.DispatchTripId = trip.Id;
                    DispatchSaveTask(context, task, request);
                }
                context.SaveChanges();
                // Read after SaveChanges so the list covers every work order on the trip,
                // including ones attached in earlier saves.
                var workOrders = context.DispatchWorkOrders.Where(w => w.TripId == trip.Id).Select(w => w.Id).ToList();
                return new SaveTripResponse { TripNumber = trip.TripNumber, PrintWorkOrder = trip.TripStatus == (int)TripStatus.WorkOrdersIssued, WorkOrders = workOrders, Success = true };
            });
        }

        public SaveTripsResponse SaveTrips(SaveTripsRequest request)
        {
            return Run(request, context =>
            {
                // Combines the results of each trip: PrintWorkOrder is set if any trip asks for
                // printing, and WorkOrders collects each trip's work order Ids in trip order.
                var response = new SaveTripsResponse { WorkOrders = new List<Guid>(), Success = true };
                foreach (var trip in request.Trips ?? new List<DispatchTripInformation>())
                {
                    // Each trip goes through SaveTrip with the caller's identity and this context.
                    // No TripId or TripStatus override is passed, so the Id and status inside each
                    // trip are used.
                    var saved = SaveTrip(new SaveTripRequest { Trip = trip, UserId = request.UserId, CurrentUserId = request.CurrentUserId, Workstation = request.Workstation, Context = context });
                    // The first failing trip ends the loop, and its message replaces the collected
                    // results.
                    if (!saved.Success) return new SaveTripsResponse { FailureInformation = saved.FailureInformation };
                    response.PrintWorkOrder |= saved.PrintWorkOrder;
                    response.WorkOrders.AddRange(saved.WorkOrders);
                }
                return response;
            });
        }

        /// <summary>
        /// Writes driver, truck, dates and status straight to an existing trip without a lock
        /// check.
        /// </summary>
        public UpdateTripQuickResponse UpdateTripQuick(UpdateTripQuickRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Trip;
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == info.Id);
                if (trip == null) return new UpdateTripQuickResponse { FailureInformation = "Trip not found" };
                // An empty Guid clears the driver, and the truck line below works the same way.
                trip.DriverId = info.DriverId == Guid.Empty ? null : info.DriverId;
                trip.TruckId = info.TruckId == Guid.Empty ? null : info.TruckId;
                trip.BeginDate = info.BeginDate; trip.EndDate = info.EndDate; trip.TripStatus = info.TripStatus;
                trip.IsCompleted = info.IsCompleted || info.TripStatus == (int)TripStatus.Completed;
                context.SaveChanges();
                return new UpdateTripQuickResponse { Success = true };
            });
        }

        public GetTripResponse GetTrip(GetTripRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.TripId);
                if (trip == null) return new GetTripResponse { FailureInformation = "Trip not found" };
                return new GetTripResponse { Trip = DispatchTripInfoOf(context, trip), Success = true };
            });
        }

        public GetTripForEditResponse GetTripForEdit(GetTripForEditRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.TripId);
                // A missing trip reports ItemDoesNotExist as well as the failure text.
                if (trip == null) return new GetTripForEditResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Trip not found" };
                // The response carries this lock state with the lock holder and workstation read
                // from the trip. Changes are saved only when the state is not ItemIsLocked.
                var state = DispatchLockRecord(context, trip, request);
                var response = new GetTripForEditResponse { Trip = DispatchTripInfoOf(context, trip), ItemLockEnum = state, LockedBy = DispatchLockUser(context, trip), LockedOnWorkstation = trip.LockedWorkstation, Success = true };
                if (state != ItemLockEnum.ItemIsLocked) context.SaveChanges();
                return response;
            });
        }

        public GetTripsByIdResponse GetTripsById(GetTripsByIdRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TripIds ?? new List<Guid>();
                var response = new GetTripsByIdResponse { Success = true };
                // Unknown Ids are skipped, and trips come back sorted by trip number.
                foreach (var trip in context.DispatchTrips.Where(t => ids.Contains(t.Id)).OrderBy(t => t.TripNumber).ToList())
                {
                    var info = DispatchTripInfoOf(context, trip);
                    response.Trips.Add(info);
                    // Without Lock every trip lands in AcceptedList; with Lock, trips whose lock
                    // state is ItemIsLocked go to NotAcceptedList instead.
                    if (request.Lock && DispatchLockRecord(context, trip, request) == ItemLockEnum.ItemIsLocked) response.NotAcceptedList.Add(info);
                    else response.AcceptedList.Add(info);
                }
                // Changes are saved only when Lock was requested.
                if (request.Lock) context.SaveChanges();
                return response;
            });
        }

        public GetTripListResponse GetTripList(GetTripListRequest request)
        {
            return Run(request, context =>
            {
                var trips = DispatchTripFilter(context.DispatchTrips, request.Trucks, request.Drivers, request.Statuses, request.YardIds);
                // SkipDateFilters drops the date window, and DispatchTripDates itself passes
                // everything through when both dates are unset.
                if (!request.SkipDateFilters) trips = DispatchTripDates(trips, request.StartDate, request.EndDate);
                return new GetTripListResponse { Trips = DispatchTripListOf(trips, request.IncludeTasks, request.GetFullWorkOrders), Success = true };
            });
        }

        public SearchTripResponse SearchTrip(SearchTripRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                var trips = DispatchTripFilter(context.DispatchTrips, request.Trucks, request.Drivers, request.Statuses, request.YardIds);
                // Unlike the list, this always runs DispatchTripDates. The text is matched against
                // the trip number as text, the driver's first and last names and the truck number.
                trips = DispatchTripDates(trips, request.StartDate, request.EndDate)
                    .Where(t => t.TripNumber.ToString().Contains(text) || t.Driver.FirstName.Contains(text) || t.Driver.LastName.Contains(text) || t.Truck.TruckNumber.Contains(text));
                return new SearchTripResponse { Trips = DispatchTripListOf(trips, false, false), Success = true };
            });
        }

        public CheckContainersForTripResponse CheckContainersForTrip(CheckContainersForTripRequest request)
        {
            // Echoes request.Containers back, or an empty list when it is null.
            return Run(request, context => new CheckContainersForTripResponse { Containers = request.Containers ?? new List<ContainerTripInformation>(), Success = true });
        }

        public CheckTruckAndDriverAvailableResponse CheckTruckAndDriverAvailable(CheckTruckAndDriverAvailableRequest request)
        {
            return Run(request, context =>
            {
                var items = request.TruckAndDriverForTrips ?? new List<TruckAndDriverForTripInformation>();
                foreach (var item in items)
                {
                    // Open trips are those with another trip number that are not flagged completed
                    // and not Completed, Cancelled or Merged; excluding the item's own number
                    // keeps a trip from counting against itself.
                    var open = context.DispatchTrips.Where(t => t.TripNumber != item.TripNumber && !t.IsCompleted
                        && t.TripStatus != (int)TripStatus.Completed && t.TripStatus != (int)TripStatus.Cancelled && t.TripStatus != (int)TripStatus.Merged);
                    if (item.TripBeginDate.HasValue)
                    {
                        // The window is the whole calendar day of the begin date. A begin time of
                        // 14:30 gives midnight that day up to, but not including, the next
                        // midnight. Without a begin date every open trip counts.
                        var day = item.TripBeginDate.Value.Date;
                        var next = day.AddDays(1);
                        open = open.Where(t => t.BeginDate >= day && t.BeginDate < next);
                    }
                    // Driver and truck are judged separately against the same open trips.
                    item.DriverAvailability = DispatchAvailability(open.Where(t => t.DriverId == item.DriverId).ToList());
                    item.TruckAvailability = DispatchAvailability(open.Where(t => t.TruckId == item.TruckId).ToList());
                }
                return new CheckTruckAndDriverAvailableResponse { TruckAndDriverForTrips = items, Success = true };
            });
        }

        public GetTripQuickListResponse GetTripQuickList(GetTripQuickListRequest request)
        {
            return Run(request, context =>
            {
                // Reuses the list projection for one Id; FirstOrDefault yields null when no trip
                // matches.
                var trip = DispatchTripListOf(context.DispatchTrips.Where(t => t.Id == request.Id), request.IncludeTasks, false).FirstOrDefault();
                if (trip == null) return new GetTripQuickListResponse { FailureInformation = "Trip not found" };
                return new GetTripQuickListResponse { Trip = trip, Success = true };
            });
        }

        public ScheduleTripResponse ScheduleTrip(ScheduleTripRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.TripId);
                if (trip == null) return new ScheduleTripResponse { FailureInformation = "Trip not found" };
                if (DispatchLockCheck(trip, request, 0) == ItemLockEnum.ItemIsLocked) return new ScheduleTripResponse { FailureInformation = DispatchLockedBy(context, trip, "Trip " + trip.TripNumber) };
                trip.BeginDate = request.BeginDate; trip.EndDate = request.EndDate; trip.TripStatus = request.Status;
                // Here IsCompleted follows the status alone, so scheduling to any other status
                // clears the flag.
                trip.IsCompleted = request.Status == (int)TripStatus.Completed;
                context.SaveChanges();
                return new ScheduleTripResponse
                {
                    PrintWorkOrder = request.Status == (int)TripStatus.WorkOrdersIssued,
                    WorkOrders = context.DispatchWorkOrders.Where(w => w.TripId == trip.Id).Select(w => w.Id).ToList(), Success = true
                };
            });
        }

        public GetWorkOrderImagesByTripIdResponse GetWorkOrderImagesByTripId(GetWorkOrderImagesByTripIdRequest request)
        {
            // Images of every task on the trip, oldest first.
            return Run(request, context => new GetWorkOrderImagesByTripIdResponse { Images = DispatchImagesOf(context.DispatchWorkOrderTaskImages.Where(i => i.DispatchTask.DispatchTripId == request.TripId)), Success = true });
        }

        public GetTripsInProcessCountResponse GetTripsInProcessCount(GetTripsInProcessCountRequest request)
        {
            // Counts trips in the yard that are not flagged completed and whose status is Started
            // or InProgress.
            return Run(request, context => new GetTripsInProcessCountResponse
            {
                Count = context.DispatchTrips.Count(t => t.YardId == request.YardId && !t.IsCompleted && (t.TripStatus == (int)TripStatus.Started || t.TripStatus == (int)TripStatus.InProgress)),
                Success = true
            });
        }

        public UpdateTripDriverResponse UpdateTripDriver(UpdateTripDriverRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.TripId);
                if (trip == null) return new UpdateTripDriverResponse { FailureInformation = "Trip not found" };
                // An empty Guid clears the driver, without a lock check.
                trip.DriverId = request.DriverId == Guid.Empty ? null : request.DriverId;
                context.SaveChanges();
                return new UpdateTripDriverResponse { Success = true };
            });
        }

        public UpdateTripTruckResponse UpdateTripTruck(UpdateTripTruckRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.TripId);
                if (trip == null) return new UpdateTripTruckResponse { FailureInformation = "Trip not found" };
                // An empty Guid clears the truck, without a lock check.
                trip.TruckId = request.TruckId == Guid.Empty ? null : request.TruckId;
                context.SaveChanges();
                return new UpdateTripTruckResponse { Success = true };
            });
        }

        public GetWorkOrdersByTripIdResponse GetWorkOrdersByTripId(GetWorkOrdersByTripIdRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.TripId);
                if (trip == null) return new GetWorkOrdersByTripIdResponse { FailureInformation = "Trip not found" };
                return new GetWorkOrdersByTripIdResponse { WorkOrders = trip.DispatchWorkOrders.OrderBy(w => w.WorkOrderNumber).Select(WorkOrderInfoOf).ToList(), Success = true };
            });
        }

        public MergeTripResponse MergeTrip(MergeTripRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.TripId);
                if (trip == null) return new MergeTripResponse { FailureInformation = "Trip not found" };
                // The target trip is dropped from the merge list so it is not merged into itself.
                var mergeIds = (request.MergeTripIds ?? new List<Guid>()).Where(id => id != trip.Id).ToList();
                // Moved tasks are numbered after the target's highest sequence. With no tasks on
                // the target, the nullable Max gives 0 and numbering starts at 1.
                var sequence = context.DispatchTasks.Where(t => t.DispatchTripId == trip.Id).Max(t => (int?)t.Sequence) ?? 0;
                // Tasks are taken in their old sequence order, so tasks from different trips
                // interleave. Example: target max 3, trip X with tasks 1 and 2 and trip Y with
                // task 1 become 4 to 6, with X's task 2 last and the two sequence-1 tasks in
                // either order.
                foreach (var task in context.DispatchTasks.Where(t => mergeIds.Contains(t.DispatchTripId)).OrderBy(t => t.Sequence).ToList())
                {
                    task.DispatchTripId = trip.Id;
                    task.Sequence = ++sequence;
                }
                // Work orders follow their trips to the target.
                foreach (var workOrder in context.DispatchWorkOrders.Where(w => w.TripId != null && mergeIds.Contains(w.TripId.Value)).ToList()) workOrder.TripId = trip.Id;
                // Merged trips stay as rows, marked Merged, which the availability check then
                // leaves out.
                foreach (var merged in context.DispatchTrips.Where(t => mergeIds.Contains(t.Id)).ToList()) merged.TripStatus = (int)TripStatus.Merged;
                context.SaveChanges();
                return new MergeTripResponse { Success = true };
            });
        }
        #endregion

        /// <summary>
        /// Each non-empty list adds one more condition, so the filters combine with AND, and null
        /// or empty lists filter nothing. The truck and driver filters drop trips that have no
        /// truck or driver.
        /// </summary>
        private static IQueryable<DispatchTrip> DispatchTripFilter(IQueryable<DispatchTrip> trips, List<Guid> trucks, List<Guid> drivers, List<int> statuses, List<Guid> yardIds)
        {
            if (trucks != null && trucks.Count > 0) trips = trips.Where(t => t.TruckId != null && trucks.Contains(t.TruckId.Value));
            if (drivers != null && drivers.Count > 0) trips = trips.Where(t => t.DriverId != null && drivers.Contains(t.DriverId.Value));
            if (statuses != null && statuses.Count > 0) trips = trips.Where(t => statuses.Contains(t.TripStatus));
            if (yardIds != null && yardIds.Count > 0) trips = trips.Where(t => yardIds.Contains(t.YardId));
            return trips;
        }

        /// <summary>Trips that begin within the days from start to end (a trip not yet scheduled is listed by its creation date).</summary>
        private static IQueryable<DispatchTrip> DispatchTripDates(IQueryable<DispatchTrip> trips, DateTime start, DateTime end)
        {
            // Both dates unset (MinValue) means no date filter.
            if (start == DateTime.MinValue && end == DateTime.MinValue) return trips;
            var from = start.Date;
            // The window runs from the start of the start day to the start of the day after end,
            // so end counts as a whole day. Example: a start of 15:00 and an end of 09:00 on the
            // same day cover that whole day. An unset end leaves the window open at the top, and
            // an unset start alone begins it at MinValue.
            var to = (end == DateTime.MinValue ? DateTime.MaxValue.Date : end.Date.AddDays(1));
            // Trips without a BeginDate are placed by DateCreated.
            return trips.Where(t => (t.BeginDate ?? t.DateCreated) >= from && (t.BeginDate ?? t.DateCreated) < to);
        }

        /// <summary>
        /// Available only when there are no open trips at all. The first Started or InProgress trip
        /// is reported as current, and every other trip is listed as scheduled in number order.
        /// Example: open trips 12, 9 and in-progress 7 give current 7, scheduled 9 and 12, and not
        /// available.
        /// </summary>
        private static AvailableForTripInformation DispatchAvailability(List<DispatchTrip> trips)
        {
            var current = trips.FirstOrDefault(t => t.TripStatus == (int)TripStatus.Started || t.TripStatus == (int)TripStatus.InProgress);
            return new AvailableForTripInformation
            {
                IsAvailable = trips.Count == 0, CurrentTripNumber = current != null ? current.TripNumber : null,
                ScheduledTripNumbers = trips.Where(t => t != current).Select(t => t.TripNumber).OrderBy(n => n).ToList()
            };
        }

        private static List<DispatchTripListInformation> DispatchTripListOf(IQueryable<DispatchTrip> trips, bool includeTasks = false, bool fullWorkOrders = false)
        {
            // The ToList before Select loads the trips, so the projection, including the
            // TripStatus enum name, runs in memory. Tasks and full work orders are filled only
            // when asked for, else empty lists, and the driver name is trimmed when a name part is
            // blank.
            return trips.OrderBy(t => t.TripNumber).ToList().Select(t => new DispatchTripListInformation
            {
                Id = t.Id, YardId = t.YardId, Yard = t.Yard != null ? t.Yard.Name : string.Empty, DriverId = t.DriverId, TruckId = t.TruckId,
                Driver = t.Driver != null ? (t.Driver.FirstName + " " + t.Driver.LastName).Trim() : string.Empty,
                Truck = t.Truck != null ? t.Truck.TruckNumber : string.Empty, TruckTypeId = t.Truck != null ? t.Truck.TruckTypeId : Guid.Empty,
                DateCreated = t.DateCreated, BeginDate = t.BeginDate, EndDate = t.EndDate, TripNumber = t.TripNumber, TripStatus = t.TripStatus,
                TripStatusDisplay = ((TripStatus)t.TripStatus).ToString(),
                RelatedWorkOrders = t.DispatchWorkOrders.OrderBy(w => w.WorkOrderNumber).Select(w => new QuickIdLabelInformation { Id = w.Id, Description = w.WorkOrderNumber.ToString() }).ToList(),
                FullWorkOrders = fullWorkOrders ? t.DispatchWorkOrders.OrderBy(w => w.WorkOrderNumber).Select(WorkOrderTripRelatedOf).ToList() : new List<WorkOrderTripRelatedListInformation>(),
                RelatedTasks = includeTasks ? t.DispatchTasks.OrderBy(k => k.Sequence).Select(DispatchTaskListOf).ToList() : new List<DispatchTaskListInformation>()
            }).ToList();
        }

        /// <summary>
        /// Full trip view: mapped fields, creator name, tasks in sequence order with their full
        /// task views, and work orders by number. Each task adds location lookups through
        /// DispatchTaskInfoOf.
        /// </summary>
        private static DispatchTripInformation DispatchTripInfoOf(FenlaRaEntities context, DispatchTrip trip)
        {
            var info = new DispatchTripInformation();
            Mapper.Map(trip, info);
            info.CreatedBy = trip.User != null ? trip.User.UserName : string.Empty;
            info.Tasks = trip.DispatchTasks.OrderBy(t => t.Sequence).Select(t => DispatchTaskInfoOf(context, t)).ToList();
            info.WorkOrders = trip.DispatchWorkOrders.OrderBy(w => w.WorkOrderNumber).Select(WorkOrderTripRelatedOf).ToList();
            return info;
        }

        private static List<WorkOrderTaskImageInformation> DispatchImagesOf(IQueryable<DispatchWorkOrderTaskImage> images)
        {
            // Sorted by creation time in the query, then projected in memory. TaskNumber is the
            // task's sequence on its trip, and missing relations give 0 or empty text.
            return images.OrderBy(i => i.DateCreated).ToList().Select(i => new WorkOrderTaskImageInformation
            {
                Id = i.Id, WorkOrderId = i.WorkOrderId, TaskId = i.TaskId, Image = i.Image, DateCreated = i.DateCreated,
                TaskNumber = i.DispatchTask != null ? i.DispatchTask.Sequence : 0, TaskDescription = i.DispatchTask != null && i.DispatchTask.DispatchTaskType != null ? ((InternalTaskType)i.DispatchTask.DispatchTaskType.InternalTaskType).ToString() : string.Empty,
                WorkOrderNumber = i.DispatchWorkOrder != null ? i.DispatchWorkOrder.WorkOrderNumber : 0,
                WorkOrderCustomer = i.DispatchWorkOrder != null && i.DispatchWorkOrder.Customer != null ? DispatchCustomerName(i.DispatchWorkOrder.Customer) : string.Empty,
                WorkOrderCommodity = i.DispatchWorkOrder != null && i.DispatchWorkOrder.Commodity != null ? i.DispatchWorkOrder.Commodity.PrintDescription : string.Empty
            }).ToList();
        }
    }
}
