/*
 * Manages dispatch routes for the back office: saving a route with its state mileage rows and
 * directions, reading one or many routes, searching, name suggestions, location names and map icon
 * colors. Each public method does its work inside Run, which supplies the data context. Reads pass
 * through RouteFilter, which narrows an IQueryable, and then RoutesOf, which loads the rows, sorts
 * them by name and converts them to RouteInformation objects. SaveRoute replaces a route's child
 * rows outright rather than merging them, so a caller that leaves out a list clears those
 * children.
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
        #region DispatchRoute
        public SaveRouteResponse SaveRoute(SaveRouteRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Route;
                // Validation runs before any lookup, so a nameless route returns a failure without
                // touching the data.
                if (string.IsNullOrEmpty(info.Name)) return new SaveRouteResponse { FailureInformation = "Enter a route name" };
                var route = context.Routes.FirstOrDefault(r => r.Id == info.Id);
                // No stored route has this Id, so this is an insert. An empty Id gets a new Guid
                // before Map copies it onto the new entity, which makes route.Id valid for the
                // child rows below. DateCreated is stamped only on this path.
                if (route == null)
                {
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    info.DateCreated = DateTime.Now;
                    route = new Route();
                    context.Routes.Add(route);
                }
                Mapper.Map(info, route);
                // Existing children are deleted and then rebuilt from the request with new Ids.
                // ToList materializes each query before Remove, so the set is not changed while it
                // is being enumerated.
                foreach (var state in context.RouteStateMileageXLinks.Where(s => s.RouteId == route.Id).ToList()) context.RouteStateMileageXLinks.Remove(state);
                foreach (var direction in context.DispatchRouteDirections.Where(d => d.RouteId == route.Id).ToList()) context.DispatchRouteDirections.Remove(direction);
                // A null States or Directions list counts as empty, so the route ends up with no
                // rows of that kind.
                foreach (var state in info.States ?? new List<RouteStateMileageInformation>())
                    context.RouteStateMileageXLinks.Add(new RouteStateMileageXLink { Id = Guid.NewGuid(), RouteId = route.Id, State = state.State, Mileage = state.Mileage, Sequence = state.Sequence });
                foreach (var directionInfo in info.Directions ?? new List<DispatchRouteDirectionInformation>())
                {
                    var direction = new DispatchRouteDirection();
                    Mapper.Map(directionInfo, direction);
                    // Id and RouteId are set after Map so they override whatever the mapper copied
                    // from the request.
                    direction.Id = Guid.NewGuid();
                    direction.RouteId = route.Id;
                    context.DispatchRouteDirections.Add(direction);
                }
                // A single SaveChanges commits the route, the deletions and the inserts together.
                context.SaveChanges();
                return new SaveRouteResponse { Success = true };
            });
        }

        public GetRouteResponse GetRoute(GetRouteRequest request)
        {
            return Run(request, context =>
            {
                // Passing true makes the single-route read the only one that loads directions.
                var route = RoutesOf(context, context.Routes.Where(r => r.Id == request.RouteId), true).FirstOrDefault();
                if (route == null) return new GetRouteResponse { FailureInformation = "Route not found" };
                return new GetRouteResponse { Route = route, Success = true };
            });
        }

        public GetRouteListResponse GetRouteList(GetRouteListRequest request)
        {
            // Routes come back sorted by name and without directions.
            return Run(request, context => new GetRouteListResponse { Routes = RoutesOf(context, RouteFilter(context.Routes, request.YardIds, request.IncludeInactive, request.RouteStateList, request.StartLocationId, request.EndLocationId), false), Success = true });
        }

        public SearchRouteResponse SearchRoute(SearchRouteRequest request)
        {
            return Run(request, context =>
            {
                // A null search text becomes an empty string, so the text condition no longer
                // narrows the result.
                var text = request.SearchText ?? string.Empty;
                var routes = context.Routes.Where(r => r.Name.Contains(text) || r.Description.Contains(text));
                return new SearchRouteResponse { Routes = RoutesOf(context, RouteFilter(routes, request.YardIds, request.IncludeInactive, request.RouteStateList, request.StartLocationId, request.EndLocationId), false), Success = true };
            });
        }

        public AutoCompleteSuggestionsResponse GetRouteAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // Matches are by name prefix only, and MaxReturn is passed through to cap the
                // suggestions.
                return DispatchSuggestions(context.Routes.Where(r => r.Name.StartsWith(text)).Select(r => r.Name), request.MaxReturn);
            });
        }

        public GetRouteLocationResponse GetRouteLocation(GetRouteLocationRequest request)
        {
            return Run(request, context =>
            {
                var location = DispatchLocationName(context, request.LocationId);
                // A null or empty name is reported as not found.
                if (string.IsNullOrEmpty(location)) return new GetRouteLocationResponse { FailureInformation = "Location not found" };
                return new GetRouteLocationResponse { Location = location, Success = true };
            });
        }

        public GetMapIconBrushResponse GetMapIconBrush(GetMapIconBrushRequest request)
        {
            return Run(request, context =>
            {
                // A location type with no case below leaves color null.
                string color = null;
                switch (request.LocationType)
                {
                    case AddressType.Customer:
                        color = context.CustomerAddressMapDirections.Where(m => m.CustomerAddressId == request.ReferenceId).Select(m => m.IconColor).FirstOrDefault();
                        break;
                    case AddressType.YardLocation:
                        color = context.YardLocations.Where(y => y.Id == request.ReferenceId).Select(y => y.IconColor).FirstOrDefault();
                        break;
                    case AddressType.Container:
                        // Containers and trucks take their color from their type record rather
                        // than from the record itself.
                        color = context.DispatchContainers.Where(c => c.Id == request.ReferenceId).Select(c => c.DispatchContainerType.IconColor).FirstOrDefault();
                        break;
                    case AddressType.Truck:
                        color = context.Trucks.Where(t => t.Id == request.ReferenceId).Select(t => t.TruckType.IconColor).FirstOrDefault();
                        break;
                }
                // A missing color becomes an empty string and the call still reports success.
                return new GetMapIconBrushResponse { IconColor = color ?? string.Empty, Success = true };
            });
        }
        #endregion

        /// <summary>
        /// Each filter applies only when its argument is given: a null or empty list, or a null or
        /// empty Guid, adds no restriction. Inactive routes are dropped unless includeInactive is
        /// true. A route passes the state filter if any of its state rows matches. For example,
        /// states [3, 7] keeps a route with rows for states 7 and 9.
        /// </summary>
        private static IQueryable<Route> RouteFilter(IQueryable<Route> routes, List<Guid> yardIds, bool includeInactive, List<int> states, Guid? startLocationId, Guid? endLocationId)
        {
            if (!includeInactive) routes = routes.Where(r => !r.IsDisabled);
            if (yardIds != null && yardIds.Count > 0) routes = routes.Where(r => yardIds.Contains(r.YardId));
            if (states != null && states.Count > 0) routes = routes.Where(r => r.RouteStateMileageXLinks.Any(s => states.Contains(s.State)));
            if (startLocationId.HasValue && startLocationId.Value != Guid.Empty) routes = routes.Where(r => r.StartLocationId == startLocationId.Value);
            if (endLocationId.HasValue && endLocationId.Value != Guid.Empty) routes = routes.Where(r => r.EndLocationId == endLocationId.Value);
            return routes;
        }

        private static List<RouteInformation> RoutesOf(FenlaRaEntities context, IQueryable<Route> routes, bool withDirections)
        {
            // ToList runs the query before Select because the projection calls Mapper and
            // DispatchLocationName on each row. Those calls run in memory, once per route.
            return routes.OrderBy(r => r.Name).ToList().Select(r =>
            {
                var info = new RouteInformation();
                Mapper.Map(r, info);
                info.Yard = r.Yard != null ? r.Yard.Name : string.Empty;
                info.StartLocation = DispatchLocationName(context, r.StartLocationId);
                info.EndLocation = DispatchLocationName(context, r.EndLocationId);
                // State rows come back ordered by Sequence.
                info.States = r.RouteStateMileageXLinks.OrderBy(s => s.Sequence).Select(s => new RouteStateMileageInformation { Id = s.Id, RouteId = s.RouteId, State = s.State, Mileage = s.Mileage, Sequence = s.Sequence }).ToList();
                // Without directions the list is empty, not null.
                info.Directions = withDirections ? r.DispatchRouteDirections.OrderBy(d => d.Sequence).Select(d =>
                {
                    var direction = new DispatchRouteDirectionInformation();
                    Mapper.Map(d, direction);
                    return direction;
                }).ToList() : new List<DispatchRouteDirectionInformation>();
                return info;
            }).ToList();
        }
    }
}
