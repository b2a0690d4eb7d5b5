/*
 * Reads and writes yard locations and their rows through the entity context that each handler's
 * lambda receives from Run. Search, list and autocomplete calls build a query over
 * context.Locations and narrow it by the request's filters. They then either project it through
 * LocationListOf or reduce it to distinct names. Detail calls attach rows, which LocationRowsOf
 * fetches in a single query. Both save calls use LocationUpsert and LocationRowsUpsert, which only
 * stage changes on the context. SaveChanges runs afterwards unless the request sets BypassSave.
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
        #region Location
        /// <summary>
        /// Suggests distinct location names that begin with SearchText, treating a null SearchText
        /// as empty. Names are sorted before MaxReturn is applied, so a MaxReturn of 5 gives the
        /// five alphabetically first names. A MaxReturn of zero or less returns every match.
        /// </summary>
        public AutoCompleteSuggestionsResponse GetLocationAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // Distinct runs before the sort, so a name used in two yards gives only one
                // suggestion.
                var query = context.Locations.Where(l => l.Name.StartsWith(text)).Select(l => l.Name).Distinct().OrderBy(n => n);
                var names = request.MaxReturn > 0 ? query.Take(request.MaxReturn).ToList() : query.ToList();
                return new AutoCompleteSuggestionsResponse
                {
                    Success = true,
                    AutoCompleteSuggestionsList = names.Select(n => new AutoCompleteSuggestionsInformation { Suggestion = n }).ToList()
                };
            });
        }

        /// <summary>
        /// Matches a substring of the name. A null or empty Yards list applies no yard filter;
        /// otherwise only locations in the listed yards are kept.
        /// </summary>
        public SearchLocationResponse SearchLocation(SearchLocationRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                var query = context.Locations.Where(l => l.Name.Contains(text));
                if (request.Yards != null && request.Yards.Any()) query = query.Where(l => request.Yards.Contains(l.YardId));
                return new SearchLocationResponse { Success = true, Locations = LocationListOf(query) };
            });
        }

        public SaveLocationResponse SaveLocation(SaveLocationRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Location;
                // The name is checked first, so a nameless location is refused before anything is
                // staged.
                if (string.IsNullOrWhiteSpace(information.Name)) return new SaveLocationResponse { FailureInformation = "A location needs a name" };
                // Names are unique within a yard. The Id check excludes the location itself, so
                // resaving it under its own name passes.
                if (context.Locations.Any(l => l.YardId == information.YardId && l.Name == information.Name && l.Id != information.Id))
                    return new SaveLocationResponse { FailureInformation = "The yard already has a location " + information.Name };
                var location = LocationUpsert(context, information.Id, information.YardId, information.Name, information.IsDisabled,
                    information.Address1, information.Address2, information.City, information.State, information.Zip);

                // Rows no longer sent are removed unless inventory or packs stand on them.
                var kept = information.Rows.Select(r => r.Id).ToList();
                // ToList materializes the stale rows before removal, so the loop does not
                // enumerate a query while changing the same set. Rows whose ids are absent from
                // the request count as stale.
                foreach (var old in context.LocationRows.Where(r => r.LocationId == location.Id && !kept.Contains(r.Id)).ToList())
                {
                    // This is the same in-use test that LocationRowsOf reports as RowInUse.
                    // Returning here skips SaveChanges, but the location update and earlier
                    // removals stay staged on the context.
                    if (old.Inventories.Any() || old.Packs.Any())
                        return new SaveLocationResponse { FailureInformation = "The row " + old.Name + " is in use and cannot be removed" };
                    context.LocationRows.Remove(old);
                }
                // Sent rows are added or updated only after the stale ones are gone.
                LocationRowsUpsert(context, location.Id, information.Rows);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveLocationResponse { Success = true };
            });
        }

        /// <summary>
        /// Rows come from LocationRowsOf with a one-element id list, so they carry RowInUse and are
        /// in name order.
        /// </summary>
        public GetLocationResponse GetLocation(GetLocationRequest request)
        {
            return Run(request, context =>
            {
                var location = context.Locations.FirstOrDefault(l => l.Id == request.Id);
                if (location == null) return new GetLocationResponse { FailureInformation = "Location not found" };
                var information = new LocationInformation
                {
                    Id = location.Id,
                    YardId = location.YardId,
                    Name = location.Name,
                    Address1 = location.Address1,
                    Address2 = location.Address2,
                    City = location.City,
                    State = location.State,
                    Zip = location.Zip,
                    IsDisabled = location.IsDisabled,
                    Rows = LocationRowsOf(context, new List<Guid> { location.Id })
                };
                return new GetLocationResponse { Success = true, Location = information };
            });
        }

        public GetLocationListResponse GetLocationList(GetLocationListRequest request)
        {
            return Run(request, context =>
            {
                IQueryable<Location> query = context.Locations;
                // ActiveOnly drops disabled locations. A null or empty YardIds list, on the next
                // line, means all yards.
                if (request.ActiveOnly) query = query.Where(l => !l.IsDisabled);
                if (request.YardIds != null && request.YardIds.Any()) query = query.Where(l => request.YardIds.Contains(l.YardId));
                return new GetLocationListResponse { Success = true, Locations = LocationListOf(query) };
            });
        }

        public GetLocationListWithRowResponse GetLocationListWithRow(GetLocationListWithRowRequest request)
        {
            return Run(request, context =>
            {
                IQueryable<Location> query = context.Locations;
                if (request.ActiveOnly) query = query.Where(l => !l.IsDisabled);
                // Guid.Empty for YardId means no yard filter.
                if (request.YardId != Guid.Empty) query = query.Where(l => l.YardId == request.YardId);
                var locations = query.OrderBy(l => l.Name)
                    .Select(l => new LocationListWithRowInformation
                    {
                        Id = l.Id, YardId = l.YardId, Name = l.Name, YardName = l.Yard.YardName, IsDisabled = l.IsDisabled,
                        Address1 = l.Address1, Address2 = l.Address2, City = l.City, State = l.State, Zip = l.Zip
                    }).ToList();
                // Rows for all listed locations come from one query and are then split per
                // location in memory, not queried once per location. Where keeps the name order
                // LocationRowsOf gives.
                var rows = LocationRowsOf(context, locations.Select(l => l.Id).ToList());
                foreach (var location in locations)
                    location.Rows = rows.Where(r => r.LocationId == location.Id).ToList();
                return new GetLocationListWithRowResponse { Success = true, LocationList = locations };
            });
        }

        /// <summary>
        /// Unlike SaveLocation, this neither checks for duplicate names nor removes rows; rows are
        /// only added or updated. A nameless entry stops the loop with a failure before
        /// SaveChanges, but the locations before it remain staged.
        /// </summary>
        public SaveLocationsQuickInfoResponse SaveLocationsQuickInfo(SaveLocationsQuickInfoRequest request)
        {
            return Run(request, context =>
            {
                foreach (var information in request.Locations)
                {
                    if (string.IsNullOrWhiteSpace(information.Name)) return new SaveLocationsQuickInfoResponse { FailureInformation = "A location needs a name" };
                    var location = LocationUpsert(context, information.Id, information.YardId, information.Name, information.IsDisabled,
                        information.Address1, information.Address2, information.City, information.State, information.Zip);
                    LocationRowsUpsert(context, location.Id, information.Rows);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveLocationsQuickInfoResponse { Success = true };
            });
        }

        private static List<LocationListInformation> LocationListOf(IQueryable<Location> query)
        {
            // Sorted by name. YardName is read through the Yard navigation inside the projection.
            return query.OrderBy(l => l.Name)
                .Select(l => new LocationListInformation { Id = l.Id, YardId = l.YardId, Name = l.Name, YardName = l.Yard.YardName, IsDisabled = l.IsDisabled })
                .ToList();
        }

        private static List<LocationRowInformation> LocationRowsOf(FenlaRaEntities context, List<Guid> locationIds)
        {
            return context.LocationRows.Where(r => locationIds.Contains(r.LocationId)).OrderBy(r => r.Name)
                .Select(r => new LocationRowInformation
                {
                    Id = r.Id, LocationId = r.LocationId, Name = r.Name, Description = r.Description,
                    RowInUse = r.Inventories.Any() || r.Packs.Any()
                }).ToList();
        }

        /// <summary>
        /// Finds the location by id or adds a new one. A new location keeps the given id, or gets a
        /// fresh Guid when the id is Guid.Empty. Every field is then overwritten with the argument,
        /// null included. Callers attach rows to the Id of the returned entity.
        /// </summary>
        private static Location LocationUpsert(FenlaRaEntities context, Guid id, Guid yardId, string name, bool isDisabled,
            string address1, string address2, string city, string state, string zip)
        {
            var location = context.Locations.FirstOrDefault(l => l.Id == id);
            if (location == null)
            {
                location = new Location { Id = id == Guid.Empty ? Guid.NewGuid() : id };
                context.Locations.Add(location);
            }
            location.YardId = yardId;
            location.Name = name;
            location.IsDisabled = isDisabled;
            location.Address1 = address1;
            location.Address2 = address2;
            location.City = city;
            location.State = state;
            location.Zip = zip;
            return location;
        }

        /// <summary>
        /// A null rows list does nothing. Each row is looked up by its own id across all rows, not
        /// just this location's. So an existing row with that id is moved to locationId, and a
        /// missing one is added with its id, or a fresh Guid for Guid.Empty.
        /// </summary>
        private static void LocationRowsUpsert(FenlaRaEntities context, Guid locationId, IEnumerable<LocationRowInformation> rows)
        {
            if (rows == null) return;
            foreach (var information in rows)
            {
                var row = context.LocationRows.FirstOrDefault(r => r.Id == information.Id);
                if (row == null)
                {
                    row = new LocationRow { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                    context.LocationRows.Add(row);
                }
                row.LocationId = locationId;
                row.Name = information.Name;
                row.Description = information.Description;
            }
        }
        #endregion
    }
}
