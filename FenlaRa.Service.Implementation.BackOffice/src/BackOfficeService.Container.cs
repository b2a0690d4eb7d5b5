/*
 * Reads and maintains containers, such as enclosures, truck beds and rail cars, for the back
 * office. GetContainer and the list and search methods copy entities into contract objects and add
 * the yard, customer and inventory names. They also attach the numbers of the container's
 * shipments that are not voided. ContainerQuery builds the yard and status filter, and
 * ContainerList turns the query into list items, reading shipments in one batch. SaveContainer
 * creates or updates a container, gives it a number, works out the net weight and records the
 * close and void details. Writes are saved to the context only when BypassSave is false.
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
        #region Container (Enclosures, truck/tractor beds, rail cars etc..)
        public GetContainerResponse GetContainer(GetContainerRequest request)
        {
            return Run(request, context =>
            {
                var container = context.Containers.FirstOrDefault(c => c.Id == request.Id);
                if (container == null) return new GetContainerResponse { FailureInformation = "Container not found" };
                var information = new ContainerInformation();
                ShippingCopy(container, information);
                ContainerFillNames(context, container, information.GetType(), information);
                var voided = (int)ShipmentStatus.Void;
                // Voided shipments are left out, so ShipmentsExist is false for a container whose
                // only shipments are void.
                information.ShipmentNumbers = context.ShipmentHeads.Where(s => s.ContainerId == container.Id && s.ShipmentStatus != voided).Select(s => s.ShipmentNumber).ToList();
                information.ShipmentsExist = information.ShipmentNumbers.Any();
                return new GetContainerResponse { Container = information, Success = true };
            });
        }

        public SaveContainerResponse SaveContainer(SaveContainerRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Container;
                var container = context.Containers.FirstOrDefault(c => c.Id == information.Id);
                // The old status is captured before ShippingCopy overwrites it, so the void date,
                // user and reason are recorded only on the transition into Void. Saving an already
                // voided container again keeps its first VoidDate.
                var wasVoid = container != null && container.ContainerStatus == (int)ContainerStatus.Void;
                if (container == null)
                {
                    container = new Container { Id = information.Id, DateCreated = DateTime.Now };
                    context.Containers.Add(container);
                }
                // "Id" and "DateCreated" are passed to ShippingCopy along with the two objects.
                // For a new entity both values were already set above.
                ShippingCopy(information, container, "Id", "DateCreated");
                // A number is assigned only while it is still 0. The cast to long? makes Max
                // return null on an empty table instead of throwing, and ?? turns that into 0 for
                // ShippingNextNumber.
                if (container.ContainerNumber == 0)
                    container.ContainerNumber = ShippingNextNumber(context, container.YardId, NextNumberType.Container, context.Containers.Select(c => (long?)c.ContainerNumber).Max() ?? 0);
                // Net weight is recomputed only when either weight is non-zero. For example, gross
                // 12000 and tare 3000 give net 9000; when both are 0 the copied NetWeight stays.
                if (container.GrossWeight != 0 || container.TareWeight != 0) container.NetWeight = container.GrossWeight - container.TareWeight;
                // DateClosed is stamped only once, so later saves of a closed container keep the
                // first closing time.
                if (container.ContainerStatus == (int)ContainerStatus.Closed && container.DateClosed == null) container.DateClosed = DateTime.Now;
                if (container.ContainerStatus == (int)ContainerStatus.Void && !wasVoid)
                {
                    container.VoidDate = DateTime.Now;
                    container.VoidedByUserId = request.UserId;
                    ShippingSaveVoidReason(context, information.VoidReason, container.Id, VoidType.Container);
                }
                // With BypassSave the entity stays tracked but unsaved, leaving the caller to call
                // SaveChanges.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveContainerResponse { Success = true };
            });
        }

        public GetContainerListResponse GetContainerList(GetContainerListRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetContainerListResponse { Success = true };
                // includeFinished is always true here, so closed containers are listed, while
                // off-site and voided ones follow the request flags.
                response.Containers.AddRange(ContainerList(context, ContainerQuery(context, request.Yards, true, request.IncludeOffSite, request.IncludeVoided)));
                return response;
            });
        }

        public SearchContainerResponse SearchContainer(SearchContainerRequest request)
        {
            return Run(request, context =>
            {
                var response = new SearchContainerResponse { Success = true };
                var text = request.SearchText ?? string.Empty;
                long number;
                // Text that is not numeric becomes -1, so the ContainerNumber clause below
                // compares against -1 instead of the text.
                if (!long.TryParse(text, out number)) number = -1;
                // Empty text matches every container left after the status filter. Otherwise the
                // text matches as a substring of the user number, description or vehicle number,
                // or as an exact container number, so "123" finds both "A1234" and number 123.
                var query = ContainerQuery(context, request.Yards, request.IncludeFinished, request.IncludeOffSite, request.IncludeVoided)
                    .Where(c => text == string.Empty || c.UserAssignedNumber.Contains(text) || c.Description.Contains(text) || c.VehicleIdNumber.Contains(text) || c.ContainerNumber == number);
                response.Containers.AddRange(ContainerList(context, query));
                return response;
            });
        }

        public AutoCompleteSuggestionsResponse GetContainerAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var response = new AutoCompleteSuggestionsResponse { Success = true };
                var text = request.SearchText ?? string.Empty;
                // The search is a prefix match on the user-assigned number, with duplicates
                // removed, sorted, and capped at MaxReturn. Empty text keeps every number the
                // prefix test accepts.
                foreach (var number in context.Containers.Where(c => c.UserAssignedNumber.StartsWith(text)).Select(c => c.UserAssignedNumber).Distinct().OrderBy(n => n).Take(request.MaxReturn).ToList())
                    response.AutoCompleteSuggestionsList.Add(new AutoCompleteSuggestionsInformation { Suggestion = number });
                return response;
            });
        }

        public UpdateContainerStatusResponse UpdateContainerStatus(UpdateContainerStatusRequest request)
        {
            return Run(request, context =>
            {
                var container = context.Containers.FirstOrDefault(c => c.Id == request.ContainerId);
                if (container == null) return new UpdateContainerStatusResponse { FailureInformation = "Container not found" };
                container.ContainerStatus = (int)request.ContainerStatus;
                // Only DateClosed is stamped on this path; the void date, user and reason are not
                // touched.
                if (request.ContainerStatus == ContainerStatus.Closed && container.DateClosed == null) container.DateClosed = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateContainerStatusResponse { Success = true };
            });
        }

        /// <summary>
        /// Builds the container filter. A null or empty yard list means all yards, and each false
        /// flag excludes one status: Closed, OffSite or Void. The status values are copied into
        /// locals so the query compares plain ints.
        /// </summary>
        private static IQueryable<Container> ContainerQuery(FenlaRaEntities context, List<Guid> yards, bool includeFinished, bool includeOffSite, bool includeVoided)
        {
            var closed = (int)ContainerStatus.Closed;
            var offSite = (int)ContainerStatus.OffSite;
            var voided = (int)ContainerStatus.Void;
            var query = context.Containers.AsQueryable();
            if (yards != null && yards.Count > 0) query = query.Where(c => yards.Contains(c.YardId));
            if (!includeFinished) query = query.Where(c => c.ContainerStatus != closed);
            if (!includeOffSite) query = query.Where(c => c.ContainerStatus != offSite);
            if (!includeVoided) query = query.Where(c => c.ContainerStatus != voided);
            return query;
        }

        private static List<ContainerListInformation> ContainerList(FenlaRaEntities context, IQueryable<Container> query)
        {
            var containers = query.OrderByDescending(c => c.ContainerNumber).ToList();
            var ids = containers.Select(c => c.Id).ToList();
            var voided = (int)ShipmentStatus.Void;
            var shipments = context.ShipmentHeads.Where(s => s.ContainerId != null && ids.Contains(s.ContainerId.Value) && s.ShipmentStatus != voided)
                .Select(s => new { s.ContainerId, s.ShipmentNumber }).ToList();
            return containers.Select(c =>
            {
                var information = new ContainerListInformation();
                ShippingCopy(c, information);
                ContainerFillNames(context, c, typeof(ContainerListInformation), information);
                information.ShipmentNumbers = shipments.Where(s => s.ContainerId == c.Id).Select(s => s.ShipmentNumber).ToList();
                return information;
            }).ToList();
        }

        /// <summary>
        /// Works through reflection so that both ContainerInformation and ContainerListInformation
        /// can be filled. The given type must declare writable YardName, CustomerName and
        /// InventoryName properties, because a missing one makes GetProperty return null and the
        /// SetValue call fails. A yard or inventory that is not found gives an empty string, and a
        /// null customer is passed to ShippingCustomerName as is.
        /// </summary>
        private static void ContainerFillNames(FenlaRaEntities context, Container container, Type type, object information)
        {
            var yard = context.Yards.FirstOrDefault(y => y.Id == container.YardId);
            type.GetProperty("YardName").SetValue(information, yard == null ? string.Empty : yard.YardName, null);
            var customer = container.CustomerId == null ? null : context.Customers.FirstOrDefault(c => c.Id == container.CustomerId);
            type.GetProperty("CustomerName").SetValue(information, ShippingCustomerName(customer), null);
            var inventory = container.InventoryId == null ? null : context.Inventories.FirstOrDefault(i => i.Id == container.InventoryId);
            type.GetProperty("InventoryName").SetValue(information, inventory == null ? string.Empty : inventory.PrintDescription, null);
        }
        #endregion
    }
}
