/*
 * Keeps an edit lock on dispatch trips and work orders in three columns of each entity (locking
 * user, lock time and workstation), and lets callers lock, check, unlock, force-unlock all and
 * list the locked records. Each public method passes its work as a lambda to Run, which hands it
 * the entity context. The lambda finds the record by id, reads or writes the lock through the
 * private helpers, and calls SaveChanges only after a lock or unlock went ahead. The helpers move
 * the lock columns between either entity type and a DispatchLockState through Mapper.Map, so one
 * set of helpers serves trips and work orders alike.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Dispatch Record Lock Methods
        public LockTripResponse LockTrip(LockTripRequest request)
        {
            return Run(request, context =>
            {
                // A missing id yields null here, and the next line answers ItemDoesNotExist
                // without touching the database further.
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.Id);
                if (trip == null) return new LockTripResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Trip not found" };
                // The record is changed only in memory until SaveChanges; when the answer is
                // ItemIsLocked nothing was mapped, so returning early saves nothing.
                var state = DispatchLockRecord(context, trip, request);
                // The failure text names the current holder, for example "Trip " + trip number + "
                // is locked by " + user name + " on " + workstation.
                if (state == ItemLockEnum.ItemIsLocked) return new LockTripResponse { ItemLockEnum = state, FailureInformation = DispatchLockedBy(context, trip, "Trip " + trip.TripNumber) };
                // Reached for ItemIsNotLocked and ItemIsLockedByCurrentUserOnSameWorkstation. In
                // the second case the lock is written again, so LockedOn moves to now and the
                // caller's lock is refreshed.
                context.SaveChanges();
                return new LockTripResponse { ItemLockEnum = state, Success = true };
            });
        }

        public CheckTripLockResponse CheckTripLock(CheckTripLockRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.Id);
                // Unlike LockTrip, a missing trip counts as a successful check with the state
                // ItemDoesNotExist and no failure text.
                if (trip == null) return new CheckTripLockResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, Success = true };
                // The time limit from the request lets an old lock report ItemLockWasExpired.
                // LockedBy and LockedWorkstation are filled whatever the state, and LockedBy is
                // empty when the trip is not locked.
                return new CheckTripLockResponse { ItemLockEnum = DispatchLockCheck(trip, request, request.TimeLimit), LockedBy = DispatchLockUser(context, trip), LockedWorkstation = trip.LockedWorkstation, Success = true };
            });
        }

        public UnlockTripResponse UnlockTrip(UnlockTripRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.Id);
                if (trip == null) return new UnlockTripResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Trip not found" };
                // DispatchUnlockRecord refuses another user's lock and the caller's own lock held
                // from another workstation.
                var state = DispatchUnlockRecord(trip, request);
                if (state == ItemLockEnum.ItemIsLocked) return new UnlockTripResponse { ItemLockEnum = state, FailureInformation = DispatchLockedBy(context, trip, "Trip " + trip.TripNumber) };
                context.SaveChanges();
                return new UnlockTripResponse { ItemLockEnum = state, Success = true };
            });
        }

        public UnlockAllTripsResponse UnlockAllTrips(UnlockAllTripsRequest request)
        {
            return Run(request, context =>
            {
                // Every locked trip is force-unlocked whoever holds it, by mapping an empty
                // DispatchLockState onto it. The query is materialized with ToList before the loop
                // changes the entities.
                foreach (var trip in context.DispatchTrips.Where(t => t.LockedByUserId != null).ToList()) Mapper.Map(new DispatchLockState(), trip);
                context.SaveChanges();
                return new UnlockAllTripsResponse { Success = true };
            });
        }

        public LockWorkOrderResponse LockWorkOrder(LockWorkOrderRequest request)
        {
            return Run(request, context =>
            {
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.Id);
                if (workOrder == null) return new LockWorkOrderResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Work order not found" };
                // Same flow as LockTrip on the work order entity; only the lookup and the wording
                // of the message differ.
                var state = DispatchLockRecord(context, workOrder, request);
                if (state == ItemLockEnum.ItemIsLocked) return new LockWorkOrderResponse { ItemLockEnum = state, FailureInformation = DispatchLockedBy(context, workOrder, "Work order " + workOrder.WorkOrderNumber) };
                context.SaveChanges();
                return new LockWorkOrderResponse { ItemLockEnum = state, Success = true };
            });
        }

        public CheckWorkOrderLockResponse CheckWorkOrderLock(CheckWorkOrderLockRequest request)
        {
            return Run(request, context =>
            {
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.Id);
                if (workOrder == null) return new CheckWorkOrderLockResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, Success = true };
                return new CheckWorkOrderLockResponse { ItemLockEnum = DispatchLockCheck(workOrder, request, request.TimeLimit), LockedBy = DispatchLockUser(context, workOrder), LockedWorkstation = workOrder.LockedWorkstation, Success = true };
            });
        }

        public UnlockWorkOrderResponse UnlockWorkOrder(UnlockWorkOrderRequest request)
        {
            return Run(request, context =>
            {
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.Id);
                if (workOrder == null) return new UnlockWorkOrderResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Work order not found" };
                var state = DispatchUnlockRecord(workOrder, request);
                if (state == ItemLockEnum.ItemIsLocked) return new UnlockWorkOrderResponse { ItemLockEnum = state, FailureInformation = DispatchLockedBy(context, workOrder, "Work order " + workOrder.WorkOrderNumber) };
                context.SaveChanges();
                return new UnlockWorkOrderResponse { ItemLockEnum = state, Success = true };
            });
        }

        public UnlockAllWorkOrdersResponse UnlockAllWorkOrders(UnlockAllWorkOrdersRequest request)
        {
            return Run(request, context =>
            {
                // Same force-unlock as UnlockAllTrips, applied to every work order that has a
                // locking user.
                foreach (var workOrder in context.DispatchWorkOrders.Where(w => w.LockedByUserId != null).ToList()) Mapper.Map(new DispatchLockState(), workOrder);
                context.SaveChanges();
                return new UnlockAllWorkOrdersResponse { Success = true };
            });
        }

        public GetAllLockedTripsResponse GetAllLockedTrips(GetAllLockedTripsRequest request)
        {
            return Run(request, context => new GetAllLockedTripsResponse
            {
                LockedTrips = context.DispatchTrips.Where(t => t.LockedByUserId != null).OrderBy(t => t.TripNumber).Select(t => new TripUnlockViewerInformation
                {
                    Id = t.Id, TripNumber = t.TripNumber, LockedOn = t.LockedOn, LockedWorkstation = t.LockedWorkstation, YardName = t.Yard.Name,
                    LockedUser = context.Users.Where(u => u.Id == t.LockedByUserId).Select(u => u.UserName).FirstOrDefault()
                }).ToList(),
                Success = true
            });
        }

        public GetAllLockedWorkOrdersResponse GetAllLockedWorkOrders(GetAllLockedWorkOrdersRequest request)
        {
            return Run(request, context => new GetAllLockedWorkOrdersResponse
            {
                LockedWorkOrders = context.DispatchWorkOrders.Where(w => w.LockedByUserId != null).OrderBy(w => w.WorkOrderNumber).Select(w => new WorkOrderUnlockViewerInformation
                {
                    Id = w.Id, WorkOrderNumber = w.WorkOrderNumber, LockedOn = w.LockedOn, LockedWorkstation = w.LockedWorkstation,
                    YardName = context.Yards.Where(y => y.Id == w.SourceYardId).Select(y => y.Name).FirstOrDefault(),
                    LockedUser = context.Users.Where(u => u.Id == w.LockedByUserId).Select(u => u.UserName).FirstOrDefault()
                }).ToList(),
                Success = true
            });
        }
        #endregion

        /// <summary>The lock columns that trips and work orders share (copied by name to and from the entity).</summary>
        private class DispatchLockState
        {
            /// <summary>
            /// Null means the record is unlocked; every check starts from this column.
            /// </summary>
            public Guid? LockedByUserId { get; set; }
            /// <summary>
            /// Used only for expiry; a lock whose LockedOn is null never expires.
            /// </summary>
            public DateTime? LockedOn { get; set; }
            /// <summary>
            /// Compared with the request's workstation to tell the caller's own lock on the same
            /// workstation from one on another workstation.
            /// </summary>
            public string LockedWorkstation { get; set; }
        }

        /// <summary>
        /// The explicit UserId wins; CurrentUserId is used only when UserId is Guid.Empty. Both the
        /// lock owner that is written and the owner that is compared come from here, so the two
        /// always agree.
        /// </summary>
        private static Guid DispatchRequestUser(BaseRequest request)
        {
            return request.UserId != Guid.Empty ? request.UserId : request.CurrentUserId;
        }

        /// <summary>
        /// Locks a trip or work order for the caller's user and workstation. ItemIsLocked (and nothing changed) when
        /// another user or workstation holds it; else the state it was in before.
        /// </summary>
        private static ItemLockEnum DispatchLockRecord(FenlaRaEntities context, object record, BaseRequest request)
        {
            // The time limit is 0, so an old lock never counts as expired here. It stays with its
            // holder until it is unlocked.
            var before = DispatchLockCheck(record, request, 0);
            // Both results mean "held elsewhere" and are reported as ItemIsLocked. The caller's
            // own lock from another workstation cannot be taken over by locking.
            if (before == ItemLockEnum.ItemIsLocked || before == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation) return ItemLockEnum.ItemIsLocked;
            // Writes the owner, the current local time and the workstation in one mapping,
            // overwriting any earlier lock of the same caller.
            Mapper.Map(new DispatchLockState { LockedByUserId = DispatchRequestUser(request), LockedOn = DateTime.Now, LockedWorkstation = request.Workstation }, record);
            // Returns the earlier state, not a new "locked" value, so the caller sees whether this
            // call created the lock or refreshed one.
            return before;
        }

        /// <summary>Who holds a record's lock, as the caller sees it; a lock older than timeLimit minutes (when given) has expired.</summary>
        private static ItemLockEnum DispatchLockCheck(object record, BaseRequest request, double timeLimit)
        {
            var state = new DispatchLockState();
            // Copies the record's lock columns into the state object, so one check serves trips
            // and work orders.
            Mapper.Map(record, state);
            if (state.LockedByUserId == null) return ItemLockEnum.ItemIsNotLocked;
            // Expiry is tested before ownership, so even the caller's own lock reads as expired.
            // Example: timeLimit 30 and LockedOn 10:00 give 10:30, which is before a current time
            // of 10:45, so the answer is ItemLockWasExpired.
            if (timeLimit > 0 && state.LockedOn.HasValue && state.LockedOn.Value.AddMinutes(timeLimit) < DateTime.Now) return ItemLockEnum.ItemLockWasExpired;
            if (state.LockedByUserId != DispatchRequestUser(request)) return ItemLockEnum.ItemIsLocked;
            // The workstation is compared with ==, an ordinal, case-sensitive string match, so two
            // spellings of one machine name differ.
            return state.LockedWorkstation == request.Workstation ? ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation : ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation;
        }

        /// <summary>Releases the caller's own lock; a lock that another user or workstation holds stays (ItemIsLocked).</summary>
        private static ItemLockEnum DispatchUnlockRecord(object record, BaseRequest request)
        {
            var before = DispatchLockCheck(record, request, 0);
            if (before == ItemLockEnum.ItemIsLocked || before == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation) return ItemLockEnum.ItemIsLocked;
            // Clears all three lock columns. An unlocked record also reaches this line and gives
            // ItemIsNotLocked.
            Mapper.Map(new DispatchLockState(), record);
            return ItemLockEnum.ItemIsNotLocked;
        }

        private static string DispatchLockUser(FenlaRaEntities context, object record)
        {
            var state = new DispatchLockState();
            Mapper.Map(record, state);
            // Answers an empty string for an unlocked record. A locked record whose user id
            // matches no user gives null.
            return state.LockedByUserId == null ? string.Empty : context.Users.Where(u => u.Id == state.LockedByUserId).Select(u => u.UserName).FirstOrDefault();
        }

        private static string DispatchLockedBy(FenlaRaEntities context, object record, string what)
        {
            var state = new DispatchLockState();
            Mapper.Map(record, state);
            // Reads the lock columns a second time for the workstation, because DispatchLockUser
            // returns only the name.
            return what + " is locked by " + DispatchLockUser(context, record) + " on " + state.LockedWorkstation;
        }
    }
}
