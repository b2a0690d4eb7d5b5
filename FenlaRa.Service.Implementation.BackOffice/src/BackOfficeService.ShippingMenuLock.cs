/*
 * Keeps editing locks on four kinds of shipping records: shipments, transfers sent, bookings and
 * pack lists. A lock is three columns on the row: the user, the time and the workstation. Each
 * kind has a lock, a check, a single unlock, an unlock-all, an unlock-by-user and a list of locked
 * rows. Locking asks ShippingLockHeldBy, which judges with ShippingLockStateOf and a fixed 4-hour
 * limit, and writes through ShippingLockWrite; checking uses the caller's own limit and changes
 * nothing. Each lock and unlock is saved at once, and unlocks clear the columns without asking who
 * holds them.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ShippingMenu Lock Methods
        public LockShipmentResponse LockShipment(LockShipmentRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                // When the request's ShipmentId names no stored shipment, ItemDoesNotExist comes
                // back and nothing changes.
                if (shipment == null) return new LockShipmentResponse { ShipmentLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Shipment not found" };
                // The caller may take the lock when it is free, expired after 4 hours, or already
                // theirs on the same workstation. A different user, or the same user on another
                // workstation, is refused with a message naming the holder.
                var heldBy = ShippingLockHeldBy(context, shipment.ShipmentLockedByUserId, shipment.ShipmentLockedOn, shipment.ShipmentLockedWorkstation, request, "Shipment " + shipment.ShipmentNumber);
                if (heldBy != null) return new LockShipmentResponse { ShipmentLockEnum = ItemLockEnum.ItemIsLocked, FailureInformation = heldBy };
                // Taking the lock overwrites an expired holder and restamps the time of a lock the
                // caller already had, so locking again also renews it.
                ShippingLockWrite(context, new[] { shipment }, ShippingLockShipmentColumns, request);
                return new LockShipmentResponse { ShipmentLockEnum = ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation, Success = true };
            });
        }

        public CheckShipmentLockResponse CheckShipmentLock(CheckShipmentLockRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                if (shipment == null) return new CheckShipmentLockResponse { ShipmentLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Shipment not found" };
                // Here the caller's TimeLimit, in hours, decides expiry rather than the 4 hours
                // used when locking. With a limit of 2, a lock taken 3 hours ago reads as expired,
                // while LockShipment would still refuse it to another user for one more hour.
                var state = ShippingLockStateOf(shipment.ShipmentLockedByUserId, shipment.ShipmentLockedOn, shipment.ShipmentLockedWorkstation, request, request.TimeLimit);
                // The response is a success in every state. The holder's name is looked up even
                // for an expired lock. FailureInformation is filled only when another user holds
                // the lock, not when the caller holds it on another workstation.
                return new CheckShipmentLockResponse
                {
                    ShipmentLockEnum = state,
                    ShipmentLockedBy = ShippingLockUserName(context, shipment.ShipmentLockedByUserId),
                    ShipmentLockedWorkstation = shipment.ShipmentLockedWorkstation ?? string.Empty,
                    FailureInformation = state == ItemLockEnum.ItemIsLocked ? "Shipment " + shipment.ShipmentNumber + " is locked" : string.Empty,
                    Success = true
                };
            });
        }

        public UnlockShipmentResponse UnlockShipment(UnlockShipmentRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                if (shipment == null) return new UnlockShipmentResponse { ShipmentLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Shipment not found" };
                // No holder check is made: any caller clears the lock, whoever holds it.
                ShippingLockWrite(context, new[] { shipment }, ShippingLockShipmentColumns, null);
                return new UnlockShipmentResponse { ShipmentLockEnum = ItemLockEnum.ItemIsNotLocked, Success = true };
            });
        }

        public UnlockAllShipmentsResponse UnlockAllShipments(UnlockAllShipmentsRequest request)
        {
            return Run(request, context =>
            {
                // ToList loads every locked shipment first, so the query has finished before
                // ShippingLockWrite changes and saves the rows.
                ShippingLockWrite(context, context.ShipmentHeads.Where(s => s.ShipmentLockedByUserId != null).ToList(), ShippingLockShipmentColumns, null);
                return new UnlockAllShipmentsResponse { Success = true };
            });
        }

        /// <summary>
        /// Lists every shipment with a stored holder, expired or not, by shipment number.
        /// </summary>
        public GetAllLockedShipmentsResponse GetAllLockedShipments(GetAllLockedShipmentsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetAllLockedShipmentsResponse { Success = true };
                // The left joins keep a locked shipment whose user or yard row is missing; its
                // user or yard name is then null.
                var rows = from s in context.ShipmentHeads
                           where s.ShipmentLockedByUserId != null
                           join u in context.Users on s.ShipmentLockedByUserId equals u.Id into users
                           from u in users.DefaultIfEmpty()
                           join y in context.Yards on s.YardId equals y.Id into yards
                           from y in yards.DefaultIfEmpty()
                           orderby s.ShipmentNumber
                           select new { s.Id, s.ShipmentNumber, User = u.UserName, s.ShipmentLockedOn, s.ShipmentLockedWorkstation, y.YardName };
                foreach (var row in rows.ToList())
                    response.LockedShipments.Add(new ShipmentUnlockViewerInformation { Id = row.Id, ShipmentNumber = row.ShipmentNumber, ShipmentLockedUser = row.User, ShipmentLockedOn = row.ShipmentLockedOn, ShipmentLockedWorkstation = row.ShipmentLockedWorkstation, YardName = row.YardName });
                return response;
            });
        }

        public UnlockItemsByUserResponse UnlockShipmentsByUser(UnlockItemsByUserRequest request)
        {
            return Run(request, context =>
            {
                // request.UserId names the holder whose locks are cleared, the same field the lock
                // methods treat as the caller. A null or empty WorkstationName clears that user's
                // locks on every workstation.
                var shipments = context.ShipmentHeads.Where(s => s.ShipmentLockedByUserId == request.UserId);
                if (!string.IsNullOrEmpty(request.WorkstationName)) shipments = shipments.Where(s => s.ShipmentLockedWorkstation == request.WorkstationName);
                ShippingLockWrite(context, shipments.ToList(), ShippingLockShipmentColumns, null);
                return new UnlockItemsByUserResponse { Success = true };
            });
        }

        public LockTransferSentResponse LockTransferSent(LockTransferSentRequest request)
        {
            return Run(request, context =>
            {
                var transfer = context.TransferSentHeads.FirstOrDefault(t => t.Id == request.TransferSentId);
                if (transfer == null) return new LockTransferSentResponse { TransferSentLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Transfer not found" };
                // Transfers sent follow the shipment rules with their own LockedByUserId, LockedOn
                // and LockedWorkstation columns. The refusal message names the transfer number.
                var heldBy = ShippingLockHeldBy(context, transfer.LockedByUserId, transfer.LockedOn, transfer.LockedWorkstation, request, "Transfer " + transfer.TransferNumber);
                if (heldBy != null) return new LockTransferSentResponse { TransferSentLockEnum = ItemLockEnum.ItemIsLocked, FailureInformation = heldBy };
                ShippingLockWrite(context, new[] { transfer }, ShippingLockTransferSentColumns, request);
                return new LockTransferSentResponse { TransferSentLockEnum = ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation, Success = true };
            });
        }

        public CheckTransferSentLockResponse CheckTransferSentLock(CheckTransferSentLockRequest request)
        {
            return Run(request, context =>
            {
                var transfer = context.TransferSentHeads.FirstOrDefault(t => t.Id == request.TransferSentId);
                if (transfer == null) return new CheckTransferSentLockResponse { TransferSentLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Transfer not found" };
                // Expiry follows the request's TimeLimit. A TimeLimit of 0 or less, or a lock with
                // no stored time, does not expire here.
                var state = ShippingLockStateOf(transfer.LockedByUserId, transfer.LockedOn, transfer.LockedWorkstation, request, request.TimeLimit);
                return new CheckTransferSentLockResponse
                {
                    TransferSentLockEnum = state,
                    TransferSentLockedBy = ShippingLockUserName(context, transfer.LockedByUserId),
                    TransferSentLockedWorkstation = transfer.LockedWorkstation ?? string.Empty,
                    FailureInformation = state == ItemLockEnum.ItemIsLocked ? "Transfer " + transfer.TransferNumber + " is locked" : string.Empty,
                    Success = true
                };
            });
        }

        public UnlockTransferSentResponse UnlockTransferSent(UnlockTransferSentRequest request)
        {
            return Run(request, context =>
            {
                var transfer = context.TransferSentHeads.FirstOrDefault(t => t.Id == request.TransferSentId);
                if (transfer == null) return new UnlockTransferSentResponse { TransferSentLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Transfer not found" };
                // Cleared with no check of the holder. The state returned is ItemIsNotLocked
                // whatever it was before.
                ShippingLockWrite(context, new[] { transfer }, ShippingLockTransferSentColumns, null);
                return new UnlockTransferSentResponse { TransferSentLockEnum = ItemLockEnum.ItemIsNotLocked, Success = true };
            });
        }

        public UnlockAllTransferSentResponse UnlockAllTransferSent(UnlockAllTransferSentRequest request)
        {
            return Run(request, context =>
            {
                // Every transfer with a stored holder is cleared in one save.
                ShippingLockWrite(context, context.TransferSentHeads.Where(t => t.LockedByUserId != null).ToList(), ShippingLockTransferSentColumns, null);
                return new UnlockAllTransferSentResponse { Success = true };
            });
        }

        public UnlockItemsByUserResponse UnlockTransferSentByUser(UnlockItemsByUserRequest request)
        {
            return Run(request, context =>
            {
                var transfers = context.TransferSentHeads.Where(t => t.LockedByUserId == request.UserId);
                // With a workstation name, only locks whose stored workstation equals it are
                // cleared; without one, all of the user's transfer locks go.
                if (!string.IsNullOrEmpty(request.WorkstationName)) transfers = transfers.Where(t => t.LockedWorkstation == request.WorkstationName);
                ShippingLockWrite(context, transfers.ToList(), ShippingLockTransferSentColumns, null);
                return new UnlockItemsByUserResponse { Success = true };
            });
        }

        public GetAllLockedTransferSentResponse GetAllLockedTransferSent(GetAllLockedTransferSentRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetAllLockedTransferSentResponse { Success = true };
                // Rows are listed by transfer number. A locked transfer with no matching user or
                // yard row is still listed, with a null name.
                var rows = from t in context.TransferSentHeads
                           where t.LockedByUserId != null
                           join u in context.Users on t.LockedByUserId equals u.Id into users
                           from u in users.DefaultIfEmpty()
                           join y in context.Yards on t.YardId equals y.Id into yards
                           from y in yards.DefaultIfEmpty()
                           orderby t.TransferNumber
                           select new { t.Id, t.TransferNumber, User = u.UserName, t.LockedOn, t.LockedWorkstation, y.YardName };
                foreach (var row in rows.ToList())
                    response.LockedTransfers.Add(new TransferSentUnlockViewerInformation { Id = row.Id, TransferNumber = row.TransferNumber, LockedByUser = row.User, LockedOn = row.LockedOn, LockedWorkstation = row.LockedWorkstation, YardName = row.YardName });
                return response;
            });
        }

        public LockBookingResponse LockBooking(LockBookingRequest request)
        {
            return Run(request, context =>
            {
                var booking = context.Bookings.FirstOrDefault(b => b.Id == request.BookingId);
                if (booking == null) return new LockBookingResponse { BookingLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Booking not found" };
                // A booking is refused to others for 4 hours after it was locked; after that, any
                // user may take it over.
                var heldBy = ShippingLockHeldBy(context, booking.LockedByUserId, booking.LockedOn, booking.LockedWorkstation, request, "Booking " + booking.BookingNumber);
                if (heldBy != null) return new LockBookingResponse { BookingLockEnum = ItemLockEnum.ItemIsLocked, FailureInformation = heldBy };
                ShippingLockWrite(context, new[] { booking }, ShippingLockBookingColumns, request);
                return new LockBookingResponse { BookingLockEnum = ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation, Success = true };
            });
        }

        public CheckBookingLockResponse CheckBookingLock(CheckBookingLockRequest request)
        {
            return Run(request, context =>
            {
                var booking = context.Bookings.FirstOrDefault(b => b.Id == request.BookingId);
                if (booking == null) return new CheckBookingLockResponse { BookingLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Booking not found" };
                // FailureInformation names the booking only when another user holds it. The
                // holder's name is empty when no holder is stored or the user row is gone, and a
                // null workstation is returned as empty.
                var state = ShippingLockStateOf(booking.LockedByUserId, booking.LockedOn, booking.LockedWorkstation, request, request.TimeLimit);
                return new CheckBookingLockResponse
                {
                    BookingLockEnum = state,
                    BookingLockedBy = ShippingLockUserName(context, booking.LockedByUserId),
                    BookingLockedWorkstation = booking.LockedWorkstation ?? string.Empty,
                    FailureInformation = state == ItemLockEnum.ItemIsLocked ? "Booking " + booking.BookingNumber + " is locked" : string.Empty,
                    Success = true
                };
            });
        }

        public UnlockBookingResponse UnlockBooking(UnlockBookingRequest request)
        {
            return Run(request, context =>
            {
                var booking = context.Bookings.FirstOrDefault(b => b.Id == request.BookingId);
                if (booking == null) return new UnlockBookingResponse { BookingLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Booking not found" };
                // As with shipments, the lock is cleared whoever holds it.
                ShippingLockWrite(context, new[] { booking }, ShippingLockBookingColumns, null);
                return new UnlockBookingResponse { BookingLockEnum = ItemLockEnum.ItemIsNotLocked, Success = true };
            });
        }

        public UnlockAllBookingsResponse UnlockAllBookings(UnlockAllBookingsRequest request)
        {
            return Run(request, context =>
            {
                // Clears every booking with a stored holder, expired or not.
                ShippingLockWrite(context, context.Bookings.Where(b => b.LockedByUserId != null).ToList(), ShippingLockBookingColumns, null);
                return new UnlockAllBookingsResponse { Success = true };
            });
        }

        public GetAllLockedBookingsResponse GetAllLockedBookings(GetAllLockedBookingsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetAllLockedBookingsResponse { Success = true };
                var rows = from b in context.Bookings
                           where b.LockedByUserId != null
                           join u in context.Users on b.LockedByUserId equals u.Id into users
                           from u in users.DefaultIfEmpty()
                           join y in context.Yards on b.YardId equals y.Id into yards
                           from y in yards.DefaultIfEmpty()
                           orderby b.BookingNumber
                           select new { b.Id, b.BookingNumber, User = u.UserName, b.LockedOn, b.LockedWorkstation, y.YardName };
                foreach (var row in rows.ToList())
                    response.LockedBookings.Add(new BookingUnlockViewerInformation { Id = row.Id, BookingNumber = row.BookingNumber, LockedByUser = row.User, LockedOn = row.LockedOn, LockedWorkstation = row.LockedWorkstation, YardName = row.YardName });
                return response;
            });
        }

        public UnlockItemsByUserResponse UnlockBookingsByUser(UnlockItemsByUserRequest request)
        {
            return Run(request, context =>
            {
                var bookings = context.Bookings.Where(b => b.LockedByUserId == request.UserId);
                // request.UserId is the holder to clear here, not a check on who may clear.
                if (!string.IsNullOrEmpty(request.WorkstationName)) bookings = bookings.Where(b => b.LockedWorkstation == request.WorkstationName);
                ShippingLockWrite(context, bookings.ToList(), ShippingLockBookingColumns, null);
                return new UnlockItemsByUserResponse { Success = true };
            });
        }

        public LockPackListResponse LockPackList(LockPackListRequest request)
        {
            return Run(request, context =>
            {
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == request.PackListId);
                if (packList == null) return new LockPackListResponse { PackListLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Pack list not found" };
                // Pack lists get the same 4-hour refusal as the other records; the message names
                // the pack list number.
                var heldBy = ShippingLockHeldBy(context, packList.LockedByUserId, packList.LockedOn, packList.LockedWorkstation, request, "Pack list " + packList.PackListNumber);
                if (heldBy != null) return new LockPackListResponse { PackListLockEnum = ItemLockEnum.ItemIsLocked, FailureInformation = heldBy };
                ShippingLockWrite(context, new[] { packList }, ShippingLockPackListColumns, request);
                return new LockPackListResponse { PackListLockEnum = ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation, Success = true };
            });
        }

        public CheckPackListLockResponse CheckPackListLock(CheckPackListLockRequest request)
        {
            return Run(request, context =>
            {
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == request.PackListId);
                if (packList == null) return new CheckPackListLockResponse { PackListLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Pack list not found" };
                // Expiry here follows the request's TimeLimit, not the 4 hours used by
                // LockPackList.
                var state = ShippingLockStateOf(packList.LockedByUserId, packList.LockedOn, packList.LockedWorkstation, request, request.TimeLimit);
                return new CheckPackListLockResponse
                {
                    PackListLockEnum = state,
                    PackListLockedBy = ShippingLockUserName(context, packList.LockedByUserId),
                    PackListLockedWorkstation = packList.LockedWorkstation ?? string.Empty,
                    FailureInformation = state == ItemLockEnum.ItemIsLocked ? "Pack list " + packList.PackListNumber + " is locked" : string.Empty,
                    Success = true
                };
            });
        }

        public UnlockPackListResponse UnlockPackList(UnlockPackListRequest request)
        {
            return Run(request, context =>
            {
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == request.PackListId);
                if (packList == null) return new UnlockPackListResponse { PackListLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Pack list not found" };
                ShippingLockWrite(context, new[] { packList }, ShippingLockPackListColumns, null);
                return new UnlockPackListResponse { PackListLockEnum = ItemLockEnum.ItemIsNotLocked, Success = true };
            });
        }

        public UnlockAllPackListsResponse UnlockAllPackLists(UnlockAllPackListsRequest request)
        {
            return Run(request, context =>
            {
                ShippingLockWrite(context, context.PackListHeads.Where(p => p.LockedByUserId != null).ToList(), ShippingLockPackListColumns, null);
                return new UnlockAllPackListsResponse { Success = true };
            });
        }

        public GetAllLockedPackListsResponse GetAllLockedPackLists(GetAllLockedPackListsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetAllLockedPackListsResponse { Success = true };
                // The yard is reached through the pack list's contract: pack list, then contract,
                // then yard, each a left join. A pack list with no matching contract is listed
                // with a null yard name.
                var rows = from p in context.PackListHeads
                           where p.LockedByUserId != null
                           join u in context.Users on p.LockedByUserId equals u.Id into users
                           from u in users.DefaultIfEmpty()
                           join c in context.ContractHeads on p.ContractHeadId equals c.Id into contracts
                           from c in contracts.DefaultIfEmpty()
                           join y in context.Yards on c.YardId equals y.Id into yards
                           from y in yards.DefaultIfEmpty()
                           orderby p.PackListNumber
                           select new { p.Id, p.PackListNumber, User = u.UserName, p.LockedOn, p.LockedWorkstation, y.YardName };
                foreach (var row in rows.ToList())
                    response.LockedPackLists.Add(new PackListUnlockViewerInformation { Id = row.Id, PackListNumber = row.PackListNumber, LockedByUser = row.User, LockedOn = row.LockedOn, LockedWorkstation = row.LockedWorkstation, YardName = row.YardName });
                return response;
            });
        }

        public UnlockItemsByUserResponse UnlockPackListsByUser(UnlockItemsByUserRequest request)
        {
            return Run(request, context =>
            {
                var packLists = context.PackListHeads.Where(p => p.LockedByUserId == request.UserId);
                if (!string.IsNullOrEmpty(request.WorkstationName)) packLists = packLists.Where(p => p.LockedWorkstation == request.WorkstationName);
                // ToList fixes the set of the user's pack lists before their columns are cleared
                // and saved.
                ShippingLockWrite(context, packLists.ToList(), ShippingLockPackListColumns, null);
                return new UnlockItemsByUserResponse { Success = true };
            });
        }

        /// <summary>
        /// Shipment headers name their lock columns ShipmentLockedByUserId, ShipmentLockedOn and
        /// ShipmentLockedWorkstation. Passing three nulls clears them all.
        /// </summary>
        private static readonly Action<ShipmentHead, Guid?, DateTime?, string> ShippingLockShipmentColumns = (shipment, userId, lockedOn, workstation) =>
        {
            shipment.ShipmentLockedByUserId = userId;
            shipment.ShipmentLockedOn = lockedOn;
            shipment.ShipmentLockedWorkstation = workstation;
        };

        /// <summary>
        /// The other three kinds share the column names LockedByUserId, LockedOn and
        /// LockedWorkstation, but each needs its own setter because each is a different entity
        /// type.
        /// </summary>
        private static readonly Action<TransferSentHead, Guid?, DateTime?, string> ShippingLockTransferSentColumns = (transfer, userId, lockedOn, workstation) =>
        {
            transfer.LockedByUserId = userId;
            transfer.LockedOn = lockedOn;
            transfer.LockedWorkstation = workstation;
        };

        private static readonly Action<Booking, Guid?, DateTime?, string> ShippingLockBookingColumns = (booking, userId, lockedOn, workstation) =>
        {
            booking.LockedByUserId = userId;
            booking.LockedOn = lockedOn;
            booking.LockedWorkstation = workstation;
        };

        private static readonly Action<PackListHead, Guid?, DateTime?, string> ShippingLockPackListColumns = (packList, userId, lockedOn, workstation) =>
        {
            packList.LockedByUserId = userId;
            packList.LockedOn = lockedOn;
            packList.LockedWorkstation = workstation;
        };

        /// <summary>
        /// Locks the rows for the request's user and workstation (or, with no request, unlocks them) and saves. The
        /// entities name their lock columns differently: setColumns writes a row's user, time and workstation.
        /// </summary>
        private static void ShippingLockWrite<T>(FenlaRaEntities context, IEnumerable<T> rows, Action<T, Guid?, DateTime?, string> setColumns, BaseRequest lockFor)
        {
            // With no request, each row's three columns become null. Otherwise each row gets the
            // request's user and workstation and DateTime.Now, which is read once per row.
            foreach (var row in rows)
            {
                if (lockFor == null) setColumns(row, null, null, null);
                else setColumns(row, lockFor.UserId, DateTime.Now, lockFor.Workstation);
            }
            // SaveChanges runs once after all rows, even when rows is empty, and it writes
            // whatever else is pending in the context as well.
            context.SaveChanges();
        }

        /// <summary>
        /// The lock state of a shipping record for the calling user and workstation; a lock older than the time
        /// limit (hours) has expired.
        /// </summary>
        private static ItemLockEnum ShippingLockStateOf(Guid? lockedBy, DateTime? lockedOn, string workstation, BaseRequest request, double timeLimit)
        {
            // No holder means not locked, even if a time or workstation is still stored.
            if (lockedBy == null) return ItemLockEnum.ItemIsNotLocked;
            // Expiry is tested before ownership, so a caller's own stale lock is reported as
            // expired, not as theirs. Example: a lock taken at 08:00 with a limit of 4 is expired
            // from just after 12:00. A limit of 0 or less, or no lock time, turns expiry off.
            if (lockedOn != null && timeLimit > 0 && lockedOn.Value.AddHours(timeLimit) < DateTime.Now) return ItemLockEnum.ItemLockWasExpired;
            // Workstation names are compared ignoring case, so the same name in other casing
            // counts as the same workstation. A null stored name matches only a null request
            // workstation.
            if (lockedBy == request.UserId)
                return string.Equals(workstation, request.Workstation, StringComparison.OrdinalIgnoreCase)
                    ? ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation
                    : ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation;
            return ItemLockEnum.ItemIsLocked;
        }

        /// <summary>
        /// Who holds a shipping record's lock ("what is locked by user on workstation ...") when another user or another
        /// workstation holds it, as the ticket and dispatch locks refuse; null when the caller may take it.
        /// </summary>
        private static string ShippingLockHeldBy(FenlaRaEntities context, Guid? lockedBy, DateTime? lockedOn, string workstation, BaseRequest request, string what)
        {
            // The limit is fixed at 4 hours here, whatever TimeLimit the caller uses for checks.
            var state = ShippingLockStateOf(lockedBy, lockedOn, workstation, request, 4);
            // Free, expired and same-workstation locks give null, so the caller may take them.
            // Example: another user's lock taken 5 hours ago is expired, so this returns null.
            if (state != ItemLockEnum.ItemIsLocked && state != ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation) return null;
            // For a shipment the message reads "Shipment 1205 is locked by", then the holder's
            // name, then "on workstation" and the stored workstation. The name is empty if the
            // user row is gone.
            return what + " is locked by " + ShippingLockUserName(context, lockedBy) + " on workstation " + workstation;
        }

        private static string ShippingLockUserName(FenlaRaEntities context, Guid? userId)
        {
            if (userId == null) return string.Empty;
            // A null id, or an id with no user row, gives an empty name.
            var user = context.Users.FirstOrDefault(u => u.Id == userId);
            return user == null ? string.Empty : user.UserName;
        }
        #endregion
    }
}
