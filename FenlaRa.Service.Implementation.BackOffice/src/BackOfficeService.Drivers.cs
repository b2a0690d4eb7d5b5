/*
 * Serves the back office's driver records: saving and loading one driver, listing, searching and
 * fetching drivers by id, giving auto-complete text, and listing one driver's trips for a day.
 * Each operation does its work inside Run, which hands it the data context, and answers with a
 * response whose Success or FailureInformation gives the outcome. The list operations build a
 * query with optional yard and active filters and pass it to DriverListOf, which sorts by last
 * name, then first name, and shapes the rows. The auto-complete path joins three text queries and
 * hands them to DispatchSuggestions.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Drivers
        public SaveDriverResponse SaveDriver(SaveDriverRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Driver;
                // A driver needs at least one of the two names; only when both are null or empty
                // is the save refused.
                if (string.IsNullOrEmpty(info.FirstName) && string.IsNullOrEmpty(info.LastName)) return new SaveDriverResponse { FailureInformation = "Enter the driver's name" };
                var driver = context.Drivers.FirstOrDefault(d => d.Id == info.Id);
                if (driver == null)
                {
                    // An unknown driver with an empty Id gets a fresh key on the request object
                    // before mapping, so Mapper.Map carries a non-empty Id into the new entity.
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    driver = new Driver();
                    context.Drivers.Add(driver);
                }
                Mapper.Map(info, driver);
                // An empty UserId is stored as null; GetDriver turns a null back into Guid.Empty,
                // so the two calls round-trip.
                driver.UserId = info.UserId == Guid.Empty ? null : info.UserId;
                // With BypassSave the added or changed driver is only tracked by the context and
                // is not written here.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveDriverResponse { Success = true };
            });
        }

        public GetDriverResponse GetDriver(GetDriverRequest request)
        {
            return Run(request, context =>
            {
                var driver = context.Drivers.FirstOrDefault(d => d.Id == request.DriverId);
                if (driver == null) return new GetDriverResponse { FailureInformation = "Driver not found" };
                var response = new GetDriverResponse { Driver = new DriverInformation(), Success = true };
                Mapper.Map(driver, response.Driver);
                response.Driver.UserId = driver.UserId ?? Guid.Empty;
                return response;
            });
        }

        public GetDriverListResponse GetDriverList(GetDriverListRequest request)
        {
            return Run(request, context =>
            {
                var drivers = context.Drivers.AsQueryable();
                // A null or empty YardIds list means no yard filter at all.
                if (request.YardIds != null && request.YardIds.Count > 0) drivers = drivers.Where(d => request.YardIds.Contains(d.YardId));
                if (!request.IncludeInactive) drivers = drivers.Where(d => !d.IsDisabled);
                return new GetDriverListResponse { Drivers = DriverListOf(drivers), Success = true };
            });
        }

        public SearchDriverResponse SearchDriver(SearchDriverRequest request)
        {
            return Run(request, context =>
            {
                // A null search text becomes empty, which Contains matches on any non-null value,
                // so no text lists every driver that passes the yard and active filters.
                var text = request.SearchText ?? string.Empty;
                var drivers = context.Drivers.Where(d => d.FirstName.Contains(text) || d.LastName.Contains(text) || d.EmployeeNumber.Contains(text) || d.LicenseNumber.Contains(text));
                if (request.Yards != null && request.Yards.Count > 0) drivers = drivers.Where(d => request.Yards.Contains(d.YardId));
                if (!request.IncludeInactive) drivers = drivers.Where(d => !d.IsDisabled);
                return new SearchDriverResponse { Drivers = DriverListOf(drivers), Success = true };
            });
        }

        public AutoCompleteSuggestionsResponse GetDriverAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // First names, last names and employee numbers that start with the text are joined
                // into one query; the same value can appear in more than one of them, and
                // DispatchSuggestions removes the duplicates.
                var names = context.Drivers.Where(d => d.FirstName.StartsWith(text)).Select(d => d.FirstName)
                    .Concat(context.Drivers.Where(d => d.LastName.StartsWith(text)).Select(d => d.LastName))
                    .Concat(context.Drivers.Where(d => d.EmployeeNumber.StartsWith(text)).Select(d => d.EmployeeNumber));
                return DispatchSuggestions(names, request.MaxReturn);
            });
        }

        public GetDriverByIdsResponse GetDriverByIds(GetDriverByIdsRequest request)
        {
            return Run(request, context =>
            {
                // A null id list becomes empty, so the response then holds no drivers.
                var ids = request.Ids ?? new List<Guid>();
                return new GetDriverByIdsResponse { Drivers = DriverListOf(context.Drivers.Where(d => ids.Contains(d.Id))), Success = true };
            });
        }

        public GetDriverTripsByDateResponse GetDriverTripsByDate(GetDriverTripsByDateRequest request)
        {
            return Run(request, context =>
            {
                // The window runs from midnight of the requested day up to, but not including, the
                // next midnight; a trip beginning exactly at the next midnight belongs to the next
                // day.
                var from = request.Date.Date;
                var to = from.AddDays(1);
                var trips = context.DispatchTrips.Where(t => t.DriverId == request.DriverId && t.BeginDate >= from && t.BeginDate < to);
                return new GetDriverTripsByDateResponse { Trips = DispatchTripListOf(trips), Success = true };
            });
        }
        #endregion

        private static List<DriverListInformation> DriverListOf(IQueryable<Driver> drivers)
        {
            // Sorting runs in the query; the rows are materialized by ToList before the Select, so
            // the shaping, including the truck number, happens in memory. A driver without a truck
            // gets an empty DefaultTruck.
            return drivers.OrderBy(d => d.LastName).ThenBy(d => d.FirstName).ToList().Select(d => new DriverListInformation
            {
                Id = d.Id, FirstName = d.FirstName, LastName = d.LastName, EmployeeNumber = d.EmployeeNumber, LicenseNumber = d.LicenseNumber,
                LicenseState = d.LicenseState, LicenseExpiration = d.LicenseExpiration, IsDisabled = d.IsDisabled, YardId = d.YardId,
                DefaultTruckId = d.DefaultTruckId, DefaultTruck = d.Truck != null ? d.Truck.TruckNumber : string.Empty
            }).ToList();
        }

        /// <summary>The distinct non-empty values that start with the search text, as the dispatch auto-complete boxes list them.</summary>
        private static AutoCompleteSuggestionsResponse DispatchSuggestions(IQueryable<string> values, int maxReturn)
        {
            var response = new AutoCompleteSuggestionsResponse { Success = true };
            // Null and empty values are dropped, then duplicates, then the rest are sorted. For
            // example, with Ann and Andy as first names, Anders as a last name and maxReturn 2,
            // the sorted list is Anders, Andy, Ann and the answer is Anders and Andy.
            var distinct = values.Where(v => v != null && v != "").Distinct().OrderBy(v => v);
            // A maxReturn of zero or less returns every distinct value.
            foreach (var value in (maxReturn > 0 ? distinct.Take(maxReturn) : distinct).ToList())
                response.AutoCompleteSuggestionsList.Add(new AutoCompleteSuggestionsInformation { Suggestion = value });
            return response;
        }
    }
}
