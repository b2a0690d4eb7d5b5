/*
 * Keeps dispatch containers and where they stand. Creating or editing a container copies its
 * fields but never its place. The place changes only through DispatchContainerMove, which looks
 * the location id up among customer addresses, then yard locations. It copies that place onto the
 * container, sets it to deployed or available, and queues a movement log in the same context. The
 * callers then save or, with BypassSave, leave the changes pending. The readers list, filter,
 * search and suggest containers through shared helpers, and also list the containers standing at a
 * customer's addresses with each one's latest work order for that customer.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Dispatch Container (Collection of similar containers, like dumpster or any other reuasble assets)
        public UpdateDispatchContainerLocationResponse UpdateDispatchContainerLocation(UpdateDispatchContainerLocationRequest request)
        {
            return Run(request, context =>
            {
                var container = context.DispatchContainers.FirstOrDefault(c => c.Id == request.ContainerId);
                if (container == null) return new UpdateDispatchContainerLocationResponse { FailureInformation = "Container not found" };
                // When the id is neither a customer address nor a yard location, the move changes
                // nothing and no save happens.
                if (!DispatchContainerMove(context, container, request.LocationId, request.TaskId, request.UserId))
                    return new UpdateDispatchContainerLocationResponse { FailureInformation = "Location not found" };
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateDispatchContainerLocationResponse { Success = true };
            });
        }

        public ApiAddDispatchContainerResponse ApiAddDispatchContainer(ApiAddDispatchContainerRequest request)
        {
            return Run(request, context =>
            {
                // The current context goes into the inner request, and the new container's id is
                // returned only when the save succeeds.
                var saved = SaveDispatchContainer(new SaveDispatchContainerRequest { Container = request.Container, UserId = request.UserId, Context = context });
                return new ApiAddDispatchContainerResponse { ContainerId = saved.Success ? request.Container.Id : null, Success = saved.Success, FailureInformation = saved.FailureInformation };
            });
        }

        public SaveDispatchContainerResponse SaveDispatchContainer(SaveDispatchContainerRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Container;
                // A container type is required; this check runs before any lookup or creation.
                if (info.DispatchContainerTypeId == Guid.Empty) return new SaveDispatchContainerResponse { FailureInformation = "Select a container type" };
                var container = context.DispatchContainers.FirstOrDefault(c => c.Id == info.Id);
                if (container == null)
                {
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    // A new container is numbered one above the highest existing number, or 1 when
                    // none exist. Both its creation and in-service dates are now.
                    container = new DispatchContainer
                    {
                        Id = info.Id, DateCreated = DateTime.Now, InServiceDate = DateTime.Now,
                        DispatchContainerNumber = (context.DispatchContainers.Max(c => (long?)c.DispatchContainerNumber) ?? 0) + 1
                    };
                    context.DispatchContainers.Add(container);
                }
                // The place (location, its address and status) changes only by a move, which logs it.
                Mapper.Map(info, container, new MappingOptions { ExcludedFields = new List<string> { "Id", "DispatchContainerNumber", "DateCreated", "LocationId", "Location", "Address1", "Address2", "City", "State", "Zip", "Country" } });
                // The status is stored as an integer. A move below can still overwrite it with
                // Deployed or Available.
                container.DispatchContainerStatus = (int)info.DispatchContainerStatus;
                // A move happens only for a non-empty location that differs from the current one.
                // So an empty LocationId keeps the container where it is, and resaving at the same
                // place writes no log. An unknown location ends with a failure before SaveChanges.
                if (info.LocationId != Guid.Empty && info.LocationId != container.LocationId && !DispatchContainerMove(context, container, info.LocationId, request.TaskId, request.UserId))
                    return new SaveDispatchContainerResponse { FailureInformation = "Location not found" };
                if (!request.BypassSave) context.SaveChanges();
                return new SaveDispatchContainerResponse { Success = true };
            });
        }

        public GetDispatchContainerResponse GetDispatchContainer(GetDispatchContainerRequest request)
        {
            return Run(request, context =>
            {
                var container = context.DispatchContainers.FirstOrDefault(c => c.Id == request.ContainerId);
                if (container == null) return new GetDispatchContainerResponse { FailureInformation = "Container not found" };
                return new GetDispatchContainerResponse { Container = DispatchContainerInfoOf(container), Success = true };
            });
        }

        public GetDispatchContainerListResponse GetDispatchContainerList(GetDispatchContainerListRequest request)
        {
            return Run(request, context =>
            {
                var containers = DispatchContainerFilter(context.DispatchContainers, request.ContainerTypes, request.ContainerStatuses, request.IncludeInactive, request.YardIds);
                // This location filter applies only to this list, not to the search.
                if (request.LocationIds != null && request.LocationIds.Count > 0) containers = containers.Where(c => request.LocationIds.Contains(c.LocationId));
                return new GetDispatchContainerListResponse { Containers = DispatchContainerListOf(containers), Success = true };
            });
        }

        public GetDispatchContainerListForCustomerResponse GetDispatchContainerListForCustomer(GetDispatchContainerListForCustomerRequest request)
        {
            return Run(request, context =>
            {
                // A container belongs to the customer when its LocationId is one of the customer's
                // address ids, meaning it was last moved to one of them.
                var addressIds = context.CustomerAddresses.Where(a => a.CustomerId == request.CustomerId).Select(a => a.Id).ToList();
                var containers = context.DispatchContainers.Where(c => addressIds.Contains(c.LocationId)).OrderBy(c => c.DispatchContainerNumber).ToList();
                var response = new GetDispatchContainerListForCustomerResponse { Success = true };
                foreach (var container in containers)
                {
                    var info = DispatchContainerInfoOf(container);
                    // For each container, the newest work order for this customer is taken. When
                    // there is none, the work order and task type function ids stay null.
                    var workOrder = context.DispatchWorkOrders.Where(w => w.DispatchContainerId == container.Id && w.CustomerId == request.CustomerId)
                        .OrderByDescending(w => w.DateCreated).FirstOrDefault();
                    response.Containers.Add(new DispatchContainerListForCustomerInformation
                    {
                        Container = info, LocationId = container.LocationId, Location = container.Location,
                        WorkOrderId = workOrder != null ? workOrder.Id : null, TaskTypeFunctionId = workOrder != null ? workOrder.TaskTypeFunctionId : null
                    });
                }
                return response;
            });
        }

        public SearchDispatchContainerResponse SearchDispatchContainer(SearchDispatchContainerRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                var containers = context.DispatchContainers.Where(c => c.UserDispatchContainerNumber.Contains(text) || c.Description.Contains(text) || c.TagNumber.Contains(text) || c.Location.Contains(text));
                return new SearchDispatchContainerResponse { Containers = DispatchContainerListOf(DispatchContainerFilter(containers, request.ContainerTypes, request.ContainerStatuses, request.IncludeInactive, request.YardIds)), Success = true };
            });
        }

        public AutoCompleteSuggestionsResponse GetDispatchContainerAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // Number matches come first, then description matches, both by prefix with a null
                // text treated as empty. The combined list and MaxReturn go to
                // DispatchSuggestions.
                return DispatchSuggestions(context.DispatchContainers.Where(c => c.UserDispatchContainerNumber.StartsWith(text)).Select(c => c.UserDispatchContainerNumber)
                    .Concat(context.DispatchContainers.Where(c => c.Description.StartsWith(text)).Select(c => c.Description)), request.MaxReturn);
            });
        }
        #endregion

        private static DispatchContainerInformation DispatchContainerInfoOf(DispatchContainer container)
        {
            var info = new DispatchContainerInformation();
            Mapper.Map(container, info);
            // The stored integer status becomes the DispatchContainerStatus enum.
            info.DispatchContainerStatus = (DispatchContainerStatus)container.DispatchContainerStatus;
            return info;
        }

        /// <summary>The company, else the person's name, as the dispatch screens show a customer.</summary>
        private static string DispatchCustomerName(Customer customer)
        {
            // The company wins when it is set; otherwise the first and last names are joined and
            // trimmed, so a missing first name leaves no leading blank.
            return string.IsNullOrEmpty(customer.Company) ? (customer.FirstName + " " + customer.LastName).Trim() : customer.Company;
        }

        /// <summary>
        /// Disabled containers are dropped unless includeInactive is set. Each list filter is
        /// skipped when its list is null or empty.
        /// </summary>
        private static IQueryable<DispatchContainer> DispatchContainerFilter(IQueryable<DispatchContainer> containers, List<Guid> types, List<int> statuses, bool includeInactive, List<Guid> yardIds)
        {
            if (!includeInactive) containers = containers.Where(c => !c.IsDisabled);
            if (types != null && types.Count > 0) containers = containers.Where(c => types.Contains(c.DispatchContainerTypeId));
            if (statuses != null && statuses.Count > 0) containers = containers.Where(c => statuses.Contains(c.DispatchContainerStatus));
            if (yardIds != null && yardIds.Count > 0) containers = containers.Where(c => yardIds.Contains(c.OriginatingYardId));
            return containers;
        }

        private static List<DispatchContainerListInformation> DispatchContainerListOf(IQueryable<DispatchContainer> containers)
        {
            // The projection runs inside the query, so only id, number and description are read,
            // ordered by container number.
            return containers.OrderBy(c => c.DispatchContainerNumber)
                .Select(c => new DispatchContainerListInformation { Id = c.Id, UserDispatchContainerNumber = c.UserDispatchContainerNumber, Description = c.Description }).ToList();
        }

        /// <summary>
        /// Puts a container at a customer address (deployed there) or a yard location (available), copies the place onto
        /// the container and logs the move. False when the location is neither.
        /// </summary>
        private static bool DispatchContainerMove(FenlaRaEntities context, DispatchContainer container, Guid locationId, Guid? taskId, Guid userId)
        {
            // An empty userId is logged as null. The log is built first but is added only when the
            // location is found.
            var log = new DispatchContainerMovementLog { Id = Guid.NewGuid(), DispatchContainerId = container.Id, LocationId = locationId, TaskId = taskId, EntryDate = DateTime.Now, DateAdded = DateTime.Now, UserId = userId == Guid.Empty ? null : userId };
            var address = context.CustomerAddresses.FirstOrDefault(a => a.Id == locationId);
            // Customer addresses are checked first; the yard locations are searched only when no
            // address has the id.
            var yardLocation = address == null ? context.YardLocations.FirstOrDefault(y => y.Id == locationId) : null;
            if (address != null)
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == address.CustomerId);
                container.DispatchContainerStatus = (int)DispatchContainerStatus.Deployed;
                // The location shows the owning customer's display name, or the address's company
                // when no customer with that id is found.
                container.Location = customer != null ? DispatchCustomerName(customer) : address.Company;
                container.Address1 = address.Address1; container.Address2 = address.Address2; container.City = address.City; container.State = address.State; container.Zip = address.Zip; container.Country = address.Country;
                // An address without coordinates keeps the container's previous latitude and
                // longitude. The yard branch below always overwrites them.
                container.Latitude = address.Latitude ?? container.Latitude; container.Longitude = address.Longitude ?? container.Longitude;
                log.RelatedCustomerId = address.CustomerId;
            }
            else if (yardLocation != null)
            {
                container.DispatchContainerStatus = (int)DispatchContainerStatus.Available;
                container.Location = yardLocation.Description;
                container.Address1 = yardLocation.Address1; container.Address2 = yardLocation.Address2; container.City = yardLocation.City; container.State = yardLocation.State; container.Zip = yardLocation.Zip; container.Country = yardLocation.Country;
                container.Latitude = yardLocation.Latitude; container.Longitude = yardLocation.Longitude;
            }
            else return false;
            // The location id is set only after the place is known to be valid, so a failed move
            // leaves the container as it was.
            container.LocationId = locationId;
            // The container's current fields are copied into the log, but the log keeps its own Id
            // and the LocationId set above.
            Mapper.Map(container, log, new MappingOptions { ExcludedFields = new List<string> { "Id", "LocationId" } });
            log.ContainerStatus = container.DispatchContainerStatus;
            // The log is only added to the context here. It is saved together with the container
            // by the caller's SaveChanges, or not at all when BypassSave is set.
            context.DispatchContainerMovementLogs.Add(log);
            return true;
        }
    }
}
