/*
 * Handles bookings: reading one with its lock state, saving with a booking number that must be
 * unique within its yard and with void stamping, listing, searching, and booking-number
 * autocomplete. List and search share BookingQuery, which filters by yard and by the finished and
 * void statuses. They also share BookingInfos, which sorts by booking number and maps each row
 * through BookingInfo. BookingInfo adds the yard name, the ship-to customer name and the count of
 * non-void shipments, running its own queries for each booking.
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
        #region Booking
        public GetBookingResponse GetBooking(GetBookingRequest request)
        {
            return Run(request, context =>
            {
                var booking = context.Bookings.FirstOrDefault(b => b.Id == request.Id);
                if (booking == null) return new GetBookingResponse { FailureInformation = "Booking not found" };
                var response = new GetBookingResponse { Booking = BookingInfo(context, booking), Success = true };
                // ShippingLockStateOf rates the booking's lock fields against the request. Only
                // ItemIsLocked is passed on; any other state is reported as not locked.
                var state = ShippingLockStateOf(booking.LockedByUserId, booking.LockedOn, booking.LockedWorkstation, request, 4);
                response.BookingLockEnum = state == ItemLockEnum.ItemIsLocked ? ItemLockEnum.ItemIsLocked : ItemLockEnum.ItemIsNotLocked;
                if (state == ItemLockEnum.ItemIsLocked)
                {
                    response.BookingLockedBy = ShippingLockUserName(context, booking.LockedByUserId);
                    response.BookingLockedOnWorkstation = booking.LockedWorkstation;
                    // Success stays true here, and the lock message travels in FailureInformation
                    // alongside the booking.
                    response.FailureInformation = "Booking " + booking.BookingNumber + " is locked.";
                }
                return response;
            });
        }

        public SaveBookingResponse SaveBooking(SaveBookingRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Booking;
                if (string.IsNullOrWhiteSpace(information.BookingNumber)) return new SaveBookingResponse { FailureInformation = "A booking number is required" };
                // Booking numbers are unique only within a yard. Number 1001 may exist in two
                // yards, but a second 1001 in the same yard under another Id is refused.
                if (context.Bookings.Any(b => b.Id != information.Id && b.YardId == information.YardId && b.BookingNumber == information.BookingNumber))
                    return new SaveBookingResponse { FailureInformation = "Booking number " + information.BookingNumber + " already exists" };
                var booking = context.Bookings.FirstOrDefault(b => b.Id == information.Id);
                // This is read before the copy overwrites the row, so the void stamping below
                // fires once, on the save that first sets Void. Saving an already void booking
                // again keeps its first void date, user and reason.
                var wasVoid = booking != null && booking.Status == (int)BookingStatus.Void;
                if (booking == null)
                {
                    // Creation fields are set only when the row is new.
                    booking = new Booking { Id = information.Id, DateCreated = DateTime.Now, CreatedByUserId = request.UserId };
                    context.Bookings.Add(booking);
                }
                ShippingCopy(information, booking, "Id", "DateCreated", "CreatedByUserId", "LockedOn", "LockedByUserId", "LockedWorkstation");
                if (booking.Status == (int)BookingStatus.Void && !wasVoid)
                {
                    booking.VoidDate = DateTime.Now;
                    booking.VoidedByUserId = request.UserId;
                    ShippingSaveVoidReason(context, information.VoidReason, booking.Id, VoidType.Booking);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveBookingResponse { Success = true };
            });
        }

        public GetBookingListResponse GetBookingList(GetBookingListRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetBookingListResponse { Success = true };
                response.Bookings.AddRange(BookingInfos(context, BookingQuery(context, request.Yards, request.IncludeFinished, request.IncludeVoided)));
                return response;
            });
        }

        public SearchBookingResponse SearchBooking(SearchBookingRequest request)
        {
            return Run(request, context =>
            {
                var response = new SearchBookingResponse { Success = true };
                var text = request.SearchText ?? string.Empty;
                // This is left as a query, so it becomes part of the booking filter instead of
                // being loaded on its own.
                var customerIds = context.Customers.Where(c => c.Company.Contains(text) || c.LastName.Contains(text) || c.CustomerNumber.Contains(text)).Select(c => c.Id);
                // An empty search text lets every booking through. Otherwise a booking matches by
                // its number, or by a ship-to customer whose company, last name or customer number
                // contains the text.
                var query = BookingQuery(context, request.Yards, request.IncludeFinished, request.IncludeVoided)
                    .Where(b => text == string.Empty || b.BookingNumber.Contains(text) || customerIds.Contains(b.ShipToId));
                response.Bookings.AddRange(BookingInfos(context, query));
                return response;
            });
        }

        public AutoCompleteSuggestionsResponse GetBookingAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var response = new AutoCompleteSuggestionsResponse { Success = true };
                var text = request.SearchText ?? string.Empty;
                // Booking numbers are matched by prefix, de-duplicated, sorted and cut to
                // MaxReturn. Unlike the list and search, this ignores yard and status.
                foreach (var number in context.Bookings.Where(b => b.BookingNumber.StartsWith(text)).Select(b => b.BookingNumber).Distinct().OrderBy(n => n).Take(request.MaxReturn).ToList())
                    response.AutoCompleteSuggestionsList.Add(new AutoCompleteSuggestionsInformation { Suggestion = number });
                return response;
            });
        }

        private static IQueryable<Booking> BookingQuery(FenlaRaEntities context, List<Guid> yards, bool includeFinished, bool includeVoided)
        {
            // The status codes are held in int locals, so the filters compare the Status column
            // against plain values.
            var finished = (int)BookingStatus.Finished;
            var voided = (int)BookingStatus.Void;
            var query = context.Bookings.AsQueryable();
            // A null or empty yard list applies no yard filter.
            if (yards != null && yards.Count > 0) query = query.Where(b => yards.Contains(b.YardId));
            if (!includeFinished) query = query.Where(b => b.Status != finished);
            if (!includeVoided) query = query.Where(b => b.Status != voided);
            return query;
        }

        private static List<BookingInformation> BookingInfos(FenlaRaEntities context, IQueryable<Booking> query)
        {
            // Rows are sorted and loaded first, then mapped in memory, since BookingInfo runs
            // further queries for each booking.
            return query.OrderBy(b => b.BookingNumber).ToList().Select(b => BookingInfo(context, b)).ToList();
        }

        private static BookingInformation BookingInfo(FenlaRaEntities context, Booking booking)
        {
            var information = new BookingInformation();
            ShippingCopy(booking, information);
            var yard = context.Yards.FirstOrDefault(y => y.Id == booking.YardId);
            // A missing yard gives an empty yard name.
            information.YardName = yard == null ? string.Empty : yard.YardName;
            information.CustomerName = ShippingCustomerName(context.Customers.FirstOrDefault(c => c.Id == booking.ShipToId));
            var voided = (int)ShipmentStatus.Void;
            // Counts the shipments linked to this booking, leaving out void ones.
            information.ShipmentsMade = context.ShipmentHeads.Count(s => s.BookingId == booking.Id && s.ShipmentStatus != voided);
            return information;
        }
        #endregion
    }
}
