/*
 * Reads and saves yard locations, and resolves a dispatch location id to either a yard location or
 * a customer address. GetDispatchLocation tries the yard location table first, falls back to
 * customer addresses, then builds one display address. The list, search and by-id reads share
 * YardLocationFilter for yard, zone and disabled filtering, and YardLocationListOf for ordering by
 * description and projection. UpdateDispatchLocationId points a work order, agreement or container
 * at a new location according to the lookup type.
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
        #region DispatchLocation
        public GetDispatchLocationResponse GetDispatchLocation(GetDispatchLocationRequest request)
        {
            return Run(request, context =>
            {
                // Id is set from the request up front; the mapping below fills the rest from
                // whichever record is found.
                var info = new FenlaRa.Service.Contracts.BackOffice.Information.Dispatch.DispatchLocationInformation { Id = request.LocationId };
                var yardLocation = context.YardLocations.FirstOrDefault(y => y.Id == request.LocationId);
                // Customer addresses are queried only when no yard location has the id, so a yard
                // location wins if both share it.
                var address = yardLocation == null ? context.CustomerAddresses.FirstOrDefault(a => a.Id == request.LocationId) : null;
                if (yardLocation != null)
                {
                    Mapper.Map(yardLocation, info);
                    info.RelatedNumber = yardLocation.YardLocationNumber.ToString();
                    info.Type = AddressType.YardLocation.ToString();
                }
                else if (address != null)
                {
                    Mapper.Map(address, info);
                    var customer = context.Customers.FirstOrDefault(c => c.Id == address.CustomerId);
                    info.IsCustomer = true;
                    info.RelatedCustomerId = address.CustomerId;
                    // With no customer record, the address's Company stands in for the name and
                    // RelatedNumber stays empty.
                    info.Description = customer != null ? DispatchCustomerName(customer) : address.Company;
                    info.RelatedNumber = customer != null ? customer.CustomerNumber : string.Empty;
                    info.Type = AddressType.Customer.ToString();
                }
                else return new GetDispatchLocationResponse { FailureInformation = "Location not found" };
                // Joins the non-blank parts with commas. Example: Address1 "12 Main St", Address2
                // null, City "Springfield", State "IL", Zip "", Country "US". The state part trims
                // to "IL", giving "12 Main St, Springfield, IL, US". When State and Zip are both
                // empty, the trimmed part is empty and is dropped.
                info.FullAddress = string.Join(", ", new[] { info.Address1, info.Address2, info.City, (info.State + " " + info.Zip).Trim(), info.Country }.Where(p => !string.IsNullOrWhiteSpace(p)));
                return new GetDispatchLocationResponse { DispatchLocationInformation = info, Success = true };
            });
        }

        public SaveYardLocationResponse SaveYardLocation(SaveYardLocationRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Location;
                // A blank description stops the save before any lookup.
                if (string.IsNullOrEmpty(info.Description)) return new SaveYardLocationResponse { FailureInformation = "Enter a description" };
                var location = context.YardLocations.FirstOrDefault(y => y.Id == info.Id);
                if (location == null)
                {
                    // Only new records get an id, a creation time and the next number, and the
                    // mapping below copies these onto the entity.
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    info.DateCreated = DateTime.Now;
                    // Casting to long? lets Max return null on an empty table, so the first
                    // location gets number 1. Otherwise the location gets the highest number plus
                    // one, e.g. 41 gives 42.
                    info.YardLocationNumber = (context.YardLocations.Max(y => (long?)y.YardLocationNumber) ?? 0) + 1;
                    location = new YardLocation();
                    context.YardLocations.Add(location);
                }
                Mapper.Map(info, location);
                // Marking this location as default clears IsDefault on the yard's other default
                // locations, so after the save this is the only saved location in that yard marked
                // default.
                if (info.IsDefault)
                {
                    foreach (var other in context.YardLocations.Where(y => y.YardId == info.YardId && y.Id != info.Id && y.IsDefault).ToList()) other.IsDefault = false;
                }
                // Unlike the container saves, there is no BypassSave check: this save always calls
                // SaveChanges.
                context.SaveChanges();
                return new SaveYardLocationResponse { Success = true };
            });
        }

        public GetYardLocationResponse GetYardLocation(GetYardLocationRequest request)
        {
            return Run(request, context =>
            {
                var location = context.YardLocations.FirstOrDefault(y => y.Id == request.LocationId);
                if (location == null) return new GetYardLocationResponse { FailureInformation = "Location not found" };
                var response = new GetYardLocationResponse { Location = new YardLocationInformation(), Success = true };
                Mapper.Map(location, response.Location);
                return response;
            });
        }

        public GetYardLocationListResponse GetYardLocationList(GetYardLocationListRequest request)
        {
            // Filters by the request's YardIds, while SearchYardLocation passes its Yards list to
            // the same filter.
            return Run(request, context => new GetYardLocationListResponse { Locations = YardLocationListOf(YardLocationFilter(context.YardLocations, request.YardIds, request.IncludeInactive, request.Zones)), Success = true });
        }

        public SearchYardLocationResponse SearchYardLocation(SearchYardLocationRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // The text may match the description, first address line, city or internal number.
                var locations = context.YardLocations.Where(y => y.Description.Contains(text) || y.Address1.Contains(text) || y.City.Contains(text) || y.InternalYardLocationNumber.Contains(text));
                return new SearchYardLocationResponse { Locations = YardLocationListOf(YardLocationFilter(locations, request.Yards, request.IncludeInactive, request.Zones)), Success = true };
            });
        }

        public AutoCompleteSuggestionsResponse GetYardLocationAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // Suggestions draw on both descriptions and cities that start with the text, with
                // descriptions first in the concatenated query.
                return DispatchSuggestions(context.YardLocations.Where(y => y.Description.StartsWith(text)).Select(y => y.Description)
                    .Concat(context.YardLocations.Where(y => y.City.StartsWith(text)).Select(y => y.City)), request.MaxReturn);
            });
        }

        /// <summary>
        /// Only yard locations are looked up here, and the new coordinates are saved at once.
        /// </summary>
        public UpdateDispatchLocationResponse UpdateDispatchLocation(UpdateDispatchLocationRequest request)
        {
            return Run(request, context =>
            {
                var location = context.YardLocations.FirstOrDefault(y => y.Id == request.YardLocationId);
                if (location == null) return new UpdateDispatchLocationResponse { FailureInformation = "Location not found" };
                location.Latitude = request.Latitude;
                location.Longitude = request.Longitude;
                context.SaveChanges();
                return new UpdateDispatchLocationResponse { Success = true };
            });
        }

        public GetYardLocationByIdsResponse GetYardLocationByIds(GetYardLocationByIdsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.Ids ?? new List<Guid>();
                return new GetYardLocationByIdsResponse { YardLocations = YardLocationListOf(context.YardLocations.Where(y => ids.Contains(y.Id))), Success = true };
            });
        }

        public GetDefaultYardLocationForYardResponse GetDefaultYardLocationForYard(GetDefaultYardLocationForYardRequest request)
        {
            return Run(request, context =>
            {
                // YardLocationListOf orders by description, so when several enabled locations in
                // the yard are marked default, the alphabetically first one is returned.
                var location = YardLocationListOf(context.YardLocations.Where(y => y.YardId == request.YardId && y.IsDefault && !y.IsDisabled)).FirstOrDefault();
                if (location == null) return new GetDefaultYardLocationForYardResponse { FailureInformation = "The yard has no default location" };
                return new GetDefaultYardLocationForYardResponse { YardLocation = location, Success = true };
            });
        }

        public UpdateDispatchLocationIdResponse UpdateDispatchLocationId(UpdateDispatchLocationIdRequest request)
        {
            return Run(request, context =>
            {
                // Each case returns early with a failure when its record is missing, which skips
                // the SaveChanges below.
                switch (request.LookupType)
                {
                    case DispatchCustomerAddressLookupType.WorkOrder:
                        var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.LookupTypeId);
                        if (workOrder == null) return new UpdateDispatchLocationIdResponse { FailureInformation = "Work order not found" };
                        // A work order has both its customer address and its location pointed at
                        // the new id; an agreement gets only its customer address.
                        workOrder.CustomerAddressId = request.LocationId;
                        workOrder.LocationId = request.LocationId;
                        break;
                    case DispatchCustomerAddressLookupType.Agreement:
                        var agreement = context.DispatchAgreements.FirstOrDefault(a => a.Id == request.LookupTypeId);
                        if (agreement == null) return new UpdateDispatchLocationIdResponse { FailureInformation = "Agreement not found" };
                        agreement.CustomerAddressId = request.LocationId;
                        break;
                    // Any other lookup type is taken as a container id. The move goes through
                    // DispatchContainerMove with the requesting user, and a false result is
                    // reported as "Location not found" with nothing saved.
                    default:
                        var container = context.DispatchContainers.FirstOrDefault(c => c.Id == request.LookupTypeId);
                        if (container == null) return new UpdateDispatchLocationIdResponse { FailureInformation = "Container not found" };
                        if (!DispatchContainerMove(context, container, request.LocationId, null, DispatchRequestUser(request))) return new UpdateDispatchLocationIdResponse { FailureInformation = "Location not found" };
                        break;
                }
                context.SaveChanges();
                return new UpdateDispatchLocationIdResponse { Success = true };
            });
        }
        #endregion

        /// <summary>
        /// Adds conditions to the given query without running it. Null or empty yard and zone lists
        /// put no restriction; when zones are given, locations without a zone are left out.
        /// </summary>
        private static IQueryable<YardLocation> YardLocationFilter(IQueryable<YardLocation> locations, List<Guid> yardIds, bool includeInactive, List<Guid> zones)
        {
            if (!includeInactive) locations = locations.Where(y => !y.IsDisabled);
            if (yardIds != null && yardIds.Count > 0) locations = locations.Where(y => yardIds.Contains(y.YardId));
            if (zones != null && zones.Count > 0) locations = locations.Where(y => y.ZoneUdlvId != null && zones.Contains(y.ZoneUdlvId.Value));
            return locations;
        }

        private static List<YardLocationListInformation> YardLocationListOf(IQueryable<YardLocation> locations)
        {
            // Ordering runs in the query, while the projection runs in memory after ToList. There
            // the number becomes a string, and a missing yard or zone value becomes an empty
            // string.
            return locations.OrderBy(y => y.Description).ToList().Select(y => new YardLocationListInformation
            {
                Id = y.Id, YardId = y.YardId, Description = y.Description, City = y.City, IsDisabled = y.IsDisabled, Latitude = y.Latitude, Longitude = y.Longitude,
                YardName = y.Yard != null ? y.Yard.Name : string.Empty, Address1 = y.Address1, Address2 = y.Address2, State = y.State, Zip = y.Zip, IsDefault = y.IsDefault,
                YardLocationNumber = y.YardLocationNumber.ToString(), Zone = y.UserDefinedListValue != null ? y.UserDefinedListValue.CodeValue : string.Empty
            }).ToList();
        }
    }
}
