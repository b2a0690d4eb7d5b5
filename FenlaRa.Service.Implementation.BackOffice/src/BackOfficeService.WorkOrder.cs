/*
 * Serves dispatch work orders: saving and reading them, listing and searching them, offering them
 * to trip planning and buy tickets, moving them between trips and statuses, and storing their task
 * images. Queries are composed from WorkOrderSearch, WorkOrderFilter, WorkOrderForBuy and
 * WorkOrderForTrip on context.DispatchWorkOrders. The results are turned into contracts by
 * WorkOrderInfoOf, WorkOrderListOf or WorkOrderTripRelatedOf. SaveWorkOrder and
 * UpdateWorkOrderTripInfo refuse a work order that DispatchLockCheck reports locked, and
 * GetWorkOrderForEdit can take the lock. Writing methods call SaveChanges themselves and have no
 * BypassSave option.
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
        #region WorkOrder
        /// <summary>
        /// Customer and task are required. A work order whose Id matches nothing is created; an
        /// existing one is updated unless DispatchLockCheck reports it locked.
        /// </summary>
        public SaveWorkOrderResponse SaveWorkOrder(SaveWorkOrderRequest request)
        {
            return Run(request, context =>
            {
                var info = request.WorkOrder;
                if (info.CustomerId == Guid.Empty) return new SaveWorkOrderResponse { FailureInformation = "Select a customer" };
                if (info.TaskTypeFunctionId == Guid.Empty) return new SaveWorkOrderResponse { FailureInformation = "Select a task" };
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == info.Id);
                if (workOrder == null)
                {
                    // An empty Id gets a new Guid, written back into the request's information; a
                    // non-empty Id that matches nothing becomes the new key.
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    // The number is the highest existing WorkOrderNumber plus one: highest 1041
                    // gives 1042, and an empty table gives 1, because Max over a nullable returns
                    // null. The creator falls back to the request's user when none is sent.
                    workOrder = new DispatchWorkOrder { Id = info.Id, DateCreated = DateTime.Now, CreatedByUserId = info.CreatedByUserId != Guid.Empty ? info.CreatedByUserId : DispatchRequestUser(request), WorkOrderNumber = (context.DispatchWorkOrders.Max(w => (long?)w.WorkOrderNumber) ?? 0) + 1 };
                    context.DispatchWorkOrders.Add(workOrder);
                }
                else if (DispatchLockCheck(workOrder, request, 0) == ItemLockEnum.ItemIsLocked)
                    return new SaveWorkOrderResponse { FailureInformation = DispatchLockedBy(context, workOrder, "Work order " + workOrder.WorkOrderNumber) };
                // The excluded fields keep key, number, creation and lock columns from being
                // overwritten by the client's copy, so an edit can neither renumber a work order
                // nor clear a lock.
                Mapper.Map(info, workOrder, new MappingOptions { ExcludedFields = new List<string> { "Id", "WorkOrderNumber", "DateCreated", "CreatedByUserId", "LockedByUserId", "LockedOn", "LockedWorkstation" } });
                // A work order without an originating yard takes its source yard.
                if (workOrder.OriginatingYardId == Guid.Empty) workOrder.OriginatingYardId = workOrder.SourceYardId;
                context.SaveChanges();
                // Returning the number lets the caller of a new work order learn the number
                // assigned here.
                return new SaveWorkOrderResponse { WorkOrderNumber = workOrder.WorkOrderNumber, Success = true };
            });
        }

        public GetWorkOrderResponse GetWorkOrder(GetWorkOrderRequest request)
        {
            return Run(request, context =>
            {
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.WorkOrderId);
                if (workOrder == null) return new GetWorkOrderResponse { FailureInformation = "Work order not found" };
                return new GetWorkOrderResponse { WorkOrder = WorkOrderInfoOf(workOrder), Success = true };
            });
        }

        /// <summary>
        /// With Lock set, DispatchLockRecord tries to take the lock, and the change is saved unless
        /// the work order was already locked; without Lock, the state is only reported. The work
        /// order is returned even when locked, along with the lock holder and workstation.
        /// </summary>
        public GetWorkOrderForEditResponse GetWorkOrderForEdit(GetWorkOrderForEditRequest request)
        {
            return Run(request, context =>
            {
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.WorkOrderId);
                // ItemDoesNotExist tells the client the record is gone, which is distinct from a
                // lock state.
                if (workOrder == null) return new GetWorkOrderForEditResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Work order not found" };
                var state = request.Lock ? DispatchLockRecord(context, workOrder, request) : DispatchLockCheck(workOrder, request, 0);
                if (request.Lock && state != ItemLockEnum.ItemIsLocked) context.SaveChanges();
                return new GetWorkOrderForEditResponse { WorkOrder = WorkOrderInfoOf(workOrder), ItemLockEnum = state, LockedBy = DispatchLockUser(context, workOrder), LockedOnWorkstation = workOrder.LockedWorkstation, Success = true };
            });
        }

        public GetWorkOrderListResponse GetWorkOrderList(GetWorkOrderListRequest request)
        {
            return Run(request, context =>
            {
                // Only the filters whose values are set apply, and WorkOrderListOf returns the
                // rows sorted by work order number.
                var workOrders = WorkOrderFilter(context.DispatchWorkOrders, request.CustomerId, request.PriorityTypes, request.Status, request.StartDate, request.EndDate, request.SourceYardIds);
                return new GetWorkOrderListResponse { WorkOrders = WorkOrderListOf(context, workOrders), Success = true };
            });
        }

        public GetWorkOrderListInformationResponse GetWorkOrderListInformation(GetWorkOrderListInformationRequest request)
        {
            return Run(request, context =>
            {
                // Runs the list projection on a one-row query, so a single work order comes back
                // in the same shape as list entries, related tickets included.
                var workOrder = WorkOrderListOf(context, context.DispatchWorkOrders.Where(w => w.Id == request.Id)).FirstOrDefault();
                if (workOrder == null) return new GetWorkOrderListInformationResponse { FailureInformation = "Work order not found" };
                return new GetWorkOrderListInformationResponse { WorkOrder = workOrder, Success = true };
            });
        }

        public SearchWorkOrderResponse SearchWorkOrder(SearchWorkOrderRequest request)
        {
            return Run(request, context =>
            {
                // The search text narrows the rows first; the same filters as GetWorkOrderList
                // then apply.
                var workOrders = WorkOrderFilter(WorkOrderSearch(context.DispatchWorkOrders, request.SearchText), request.CustomerId, request.PriorityTypes, request.Status, request.StartDate, request.EndDate, request.SourceYardIds);
                return new SearchWorkOrderResponse { WorkOrders = WorkOrderListOf(context, workOrders), Success = true };
            });
        }

        public SearchWorkOrderForTripResponse SearchWorkOrderForTrip(SearchWorkOrderForTripRequest request)
        {
            return Run(request, context =>
            {
                // Past and unassigned are fixed to false. Past-dated work orders therefore appear
                // only when neither Current nor Future is set, which leaves dates unfiltered.
                var workOrders = WorkOrderForTrip(WorkOrderSearch(context.DispatchWorkOrders, request.SearchText), request.TripRelatedOnly, request.Current, request.Future, false, request.TruckTypes, request.Statuses, request.SourceYardIds, false, request.RequestedTripId);
                return new SearchWorkOrderForTripResponse { WorkOrders = workOrders.Select(WorkOrderTripRelatedOf).ToList(), Success = true };
            });
        }

        public SearchWorkOrdersForBuyResponse SearchWorkOrdersForBuy(SearchWorkOrdersForBuyRequest request)
        {
            return Run(request, context =>
            {
                // Search text first, then the buy rule: open work orders of the yard dated from
                // the start day on.
                var workOrders = WorkOrderForBuy(WorkOrderSearch(context.DispatchWorkOrders, request.SearchText), request.YardId, request.StartDate);
                return new SearchWorkOrdersForBuyResponse { WorkOrders = WorkOrderListOf(context, workOrders), Success = true };
            });
        }

        public AutoCompleteSuggestionsResponse GetWorkOrderAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                // A null text becomes empty, and every non-null value starts with an empty string.
                // Three prefix-matched columns are concatenated and handed to DispatchSuggestions
                // with MaxReturn.
                var text = request.SearchText ?? string.Empty;
                return DispatchSuggestions(context.DispatchWorkOrders.Where(w => w.UserWorkOrderNumber.StartsWith(text)).Select(w => w.UserWorkOrderNumber)
                    .Concat(context.DispatchWorkOrders.Where(w => w.Contact.StartsWith(text)).Select(w => w.Contact))
                    .Concat(context.DispatchWorkOrders.Where(w => w.Company.StartsWith(text)).Select(w => w.Company)), request.MaxReturn);
            });
        }

        public GetWorkOrdersForTripPlanningResponse GetWorkOrdersForTripPlanning(GetWorkOrdersForTripPlanningRequest request)
        {
            return Run(request, context =>
            {
                // The same list is returned as both WorkOrders and AcceptedList.
                var workOrders = WorkOrderForTrip(context.DispatchWorkOrders, request.TripRelatedOnly, request.Current, request.Future, request.Past, request.TruckTypes, request.Statuses, request.SourceYardIds, request.WorkOrderUnassigned, request.RequestedTripId);
                var list = workOrders.Select(WorkOrderTripRelatedOf).ToList();
                return new GetWorkOrdersForTripPlanningResponse { WorkOrders = list, AcceptedList = list, Success = true };
            });
        }

        /// <summary>
        /// Moves work orders onto or off trips and saves related tasks under a single SaveChanges.
        /// A missing or locked work order, or a task failure, returns before saving, so this call
        /// saves none of the changes it already staged.
        /// </summary>
        public UpdateWorkOrderTripInfoResponse UpdateWorkOrderTripInfo(UpdateWorkOrderTripInfoRequest request)
        {
            return Run(request, context =>
            {
                foreach (var info in request.WorkOrders ?? new List<WorkOrderTripQuickInformation>())
                {
                    var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == info.Id);
                    if (workOrder == null) return new UpdateWorkOrderTripInfoResponse { FailureInformation = "Work order not found" };
                    if (DispatchLockCheck(workOrder, request, 0) == ItemLockEnum.ItemIsLocked) return new UpdateWorkOrderTripInfoResponse { FailureInformation = DispatchLockedBy(context, workOrder, "Work order " + workOrder.WorkOrderNumber) };
                    // Whatever TripId was sent is set as is, so a null takes the work order off
                    // its trip.
                    workOrder.TripId = info.TripId;
                }
                foreach (var task in request.RelatedTasks ?? new List<DispatchTaskInformation>())
                {
                    // DispatchSaveTask returns a failure message, or null when the task was saved
                    // to the context.
                    var failure = DispatchSaveTask(context, task, request);
                    if (failure != null) return new UpdateWorkOrderTripInfoResponse { FailureInformation = failure };
                }
                context.SaveChanges();
                return new UpdateWorkOrderTripInfoResponse { Success = true };
            });
        }

        public UpdateWorkOrderStatusResponse UpdateWorkOrderStatus(UpdateWorkOrderStatusRequest request)
        {
            return Run(request, context =>
            {
                // Only the status changes, and no lock check is made here.
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.WorkOrderId);
                if (workOrder == null) return new UpdateWorkOrderStatusResponse { FailureInformation = "Work order not found" };
                workOrder.WorkOrderStatus = request.Status;
                context.SaveChanges();
                return new UpdateWorkOrderStatusResponse { Success = true };
            });
        }

        public GetWorkOrdersForBuyResponse GetWorkOrdersForBuy(GetWorkOrdersForBuyRequest request)
        {
            // Same query as SearchWorkOrdersForBuy, without search text.
            return Run(request, context => new GetWorkOrdersForBuyResponse { WorkOrders = WorkOrderListOf(context, WorkOrderForBuy(context.DispatchWorkOrders, request.YardId, request.StartDate)), Success = true });
        }

        public GetWorkOrderQuickForTripResponse GetWorkOrderQuickForTrip(GetWorkOrderQuickForTripRequest request)
        {
            return Run(request, context =>
            {
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.WorkOrderId);
                if (workOrder == null) return new GetWorkOrderQuickForTripResponse { FailureInformation = "Work order not found" };
                var info = WorkOrderTripRelatedOf(workOrder);
                var response = new GetWorkOrderQuickForTripResponse { WorkOrder = info, Success = true };
                // A work order that DispatchLockCheck reports locked goes into NotAcceptedList,
                // any other into AcceptedList; WorkOrder holds it either way.
                if (DispatchLockCheck(workOrder, request, 0) == ItemLockEnum.ItemIsLocked) response.NotAcceptedList.Add(info);
                else response.AcceptedList.Add(info);
                return response;
            });
        }

        public GetWorkOrderImagesByWorkOrderIdResponse GetWorkOrderImagesByWorkOrderId(GetWorkOrderImagesByWorkOrderIdRequest request)
        {
            return Run(request, context => new GetWorkOrderImagesByWorkOrderIdResponse { Images = DispatchImagesOf(context.DispatchWorkOrderTaskImages.Where(i => i.WorkOrderId == request.WorkOrderId)), Success = true });
        }

        public DeleteWorkOrderImageResponse DeleteWorkOrderImage(DeleteWorkOrderImageRequest request)
        {
            return Run(request, context =>
            {
                // Ids matching no image are ignored, and a null or empty list deletes nothing but
                // still saves.
                var ids = request.Ids ?? new List<Guid>();
                foreach (var image in context.DispatchWorkOrderTaskImages.Where(i => ids.Contains(i.Id)).ToList()) context.DispatchWorkOrderTaskImages.Remove(image);
                context.SaveChanges();
                return new DeleteWorkOrderImageResponse { Success = true };
            });
        }

        public UpdateWorkOrderAgreementResponse UpdateWorkOrderAgreement(UpdateWorkOrderAgreementRequest request)
        {
            return Run(request, context =>
            {
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.WorkOrderId);
                if (workOrder == null) return new UpdateWorkOrderAgreementResponse { FailureInformation = "Work order not found" };
                // Only the agreement link changes, with no lock check.
                workOrder.AgreementId = request.AgreementId;
                context.SaveChanges();
                return new UpdateWorkOrderAgreementResponse { Success = true };
            });
        }

        public UpdateWorkOrderTaskByTripResponse UpdateWorkOrderTaskByTrip(UpdateWorkOrderTaskByTripRequest request)
        {
            return Run(request, context =>
            {
                // Selects tasks of this work order on this trip; a non-empty function id keeps
                // only tasks whose type belongs to that function.
                var tasks = context.DispatchTasks.Where(t => t.DispatchTripId == request.TripId && t.WorkOrderId == request.WorkOrderId);
                if (request.WorkOrderTaskFunctionId != Guid.Empty) tasks = tasks.Where(t => t.DispatchTaskType.DispatchTaskTypeFunctionId == request.WorkOrderTaskFunctionId);
                var list = tasks.ToList();
                // No matching task returns a failure rather than saving nothing.
                if (list.Count == 0) return new UpdateWorkOrderTaskByTripResponse { FailureInformation = "No task of this work order is on the trip" };
                // Every matching task gets the same status, user and reason through
                // DispatchTaskStatusChange.
                foreach (var task in list) DispatchTaskStatusChange(context, task, (int)request.TaskStatus, DispatchRequestUser(request), request.Reason);
                context.SaveChanges();
                return new UpdateWorkOrderTaskByTripResponse { Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetUserWorkOrderCollectionResponse GetUserWorkOrderCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetUserWorkOrderCollectionRequest request)
        {
            return Run(request, context =>
            {
                // Pages the work orders that sit on uncompleted trips of any driver linked to the
                // requesting user, in work order number order.
                var userId = DispatchRequestUser(request);
                // A user can be linked to several driver rows, and all of them count.
                var drivers = context.Drivers.Where(d => d.UserId == userId).Select(d => d.Id).ToList();
                var workOrders = context.DispatchWorkOrders.Where(w => w.TripId != null && w.DispatchTrip.DriverId != null && drivers.Contains(w.DispatchTrip.DriverId.Value) && !w.DispatchTrip.IsCompleted)
                    .OrderBy(w => w.WorkOrderNumber);
                // Take defaults to 20 and Page to 1 when zero or negative.
                var take = request.Take > 0 ? request.Take : 20;
                var page = request.Page > 0 ? request.Page : 1;
                // TotalPages rounds up: 45 rows at 20 per page gives (45 + 19) / 20 = 3, and no
                // rows gives 0.
                var total = workOrders.Count();
                // The request's PaginatedId is echoed back, or a new one is made when the request
                // has none.
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetUserWorkOrderCollectionResponse
                {
                    Page = page, TotalPages = (total + take - 1) / take, PaginatedId = request.PaginatedId == Guid.Empty ? Guid.NewGuid() : request.PaginatedId, Success = true
                };
                // Page 3 at 20 per page skips 40 rows; a page past the end gives an empty
                // collection.
                foreach (var workOrder in workOrders.Skip((page - 1) * take).Take(take).ToList()) response.Collection.Add(WorkOrderInfoOf(workOrder));
                return response;
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.AddWorkOrderTaskImageResponse AddWorkOrderTaskImage(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.AddWorkOrderTaskImageRequest request)
        {
            return Run(request, context =>
            {
                // The image is bound to the task and also to the task's work order, so it appears
                // in the work order's image lists; a sent ImageId is kept.
                var task = context.DispatchTasks.FirstOrDefault(t => t.Id == request.TaskId);
                if (task == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.AddWorkOrderTaskImageResponse { FailureInformation = "Task not found" };
                context.DispatchWorkOrderTaskImages.Add(new DispatchWorkOrderTaskImage
                {
                    Id = request.ImageId == Guid.Empty ? Guid.NewGuid() : request.ImageId, TaskId = task.Id, WorkOrderId = task.WorkOrderId, Image = request.Image, DateCreated = DateTime.Now
                });
                context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.AddWorkOrderTaskImageResponse { Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageIdCollectionResponse GetWorkOrderTaskImageIdCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageIdCollectionRequest request)
        {
            return Run(request, context =>
            {
                var images = context.DispatchWorkOrderTaskImages.Where(i => i.WorkOrderId == request.WorkOrderId);
                // Without a TaskId, every image of the work order is returned; ids come ordered by
                // creation time.
                if (request.TaskId != Guid.Empty) images = images.Where(i => i.TaskId == request.TaskId);
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageIdCollectionResponse { Collection = images.OrderBy(i => i.DateCreated).Select(i => i.Id).ToList(), Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageResponse GetWorkOrderTaskImage(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageRequest request)
        {
            return Run(request, context =>
            {
                // Uses the same conversion as the image list and takes the first result.
                var image = DispatchImagesOf(context.DispatchWorkOrderTaskImages.Where(i => i.Id == request.Id)).FirstOrDefault();
                if (image == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageResponse { FailureInformation = "Image not found" };
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageResponse { Information = image, Success = true };
            });
        }
        #endregion

        /// <summary>
        /// Each filter applies only when its value is set: an empty customer, null or empty lists,
        /// a null status and DateTime.MinValue dates leave the query unchanged. Both date bounds
        /// are inclusive, so a start with end left at MinValue gives every work order from that
        /// start on.
        /// </summary>
        private static IQueryable<DispatchWorkOrder> WorkOrderFilter(IQueryable<DispatchWorkOrder> workOrders, Guid customerId, List<int> priorityTypes, int? status, DateTime start, DateTime end, List<Guid> yardIds)
        {
            if (customerId != Guid.Empty) workOrders = workOrders.Where(w => w.CustomerId == customerId);
            if (priorityTypes != null && priorityTypes.Count > 0) workOrders = workOrders.Where(w => priorityTypes.Contains(w.PriorityType));
            if (status.HasValue) workOrders = workOrders.Where(w => w.WorkOrderStatus == status.Value);
            if (start != DateTime.MinValue) workOrders = workOrders.Where(w => w.WorkOrderDate >= start);
            if (end != DateTime.MinValue) workOrders = workOrders.Where(w => w.WorkOrderDate <= end);
            if (yardIds != null && yardIds.Count > 0) workOrders = workOrders.Where(w => yardIds.Contains(w.SourceYardId));
            return workOrders;
        }

        private static IQueryable<DispatchWorkOrder> WorkOrderSearch(IQueryable<DispatchWorkOrder> workOrders, string searchText)
        {
            // A null text is treated as empty. Matching is by substring, so 104 finds work orders
            // 1042 and 2104 as well as any contact, company, note, reference or customer name
            // containing it.
            var text = searchText ?? string.Empty;
            return workOrders.Where(w => w.WorkOrderNumber.ToString().Contains(text) || w.UserWorkOrderNumber.Contains(text) || w.Contact.Contains(text) || w.Company.Contains(text)
                || w.Notes.Contains(text) || w.ReferenceNumber.Contains(text) || w.Customer.Company.Contains(text) || w.Customer.LastName.Contains(text) || w.Customer.FirstName.Contains(text));
        }

        /// <summary>The open work orders of a yard from a day on, that a buy ticket can be written against.</summary>
        private static IQueryable<DispatchWorkOrder> WorkOrderForBuy(IQueryable<DispatchWorkOrder> workOrders, Guid yardId, DateTime start)
        {
            // Compared from midnight of the start day, so a time of day on the start does not cut
            // off earlier work orders of that day. Void, closed and completed work orders are
            // excluded.
            var from = start.Date;
            return workOrders.Where(w => w.SourceYardId == yardId && w.WorkOrderDate >= from
                && w.WorkOrderStatus != (int)WorkOrderStatus.Void && w.WorkOrderStatus != (int)WorkOrderStatus.Closed && w.WorkOrderStatus != (int)WorkOrderStatus.Completed);
        }

        /// <summary>
        /// The work orders that trip planning offers: by day (past, today, future), status, source yard and the truck types that can
        /// carry their container type; only those on trips, only those on none, or those of one trip as asked.
        /// </summary>
        private static List<DispatchWorkOrder> WorkOrderForTrip(IQueryable<DispatchWorkOrder> workOrders, bool tripRelatedOnly, bool current, bool future, bool past, List<Guid> truckTypes, List<int> statuses, List<Guid> yardIds, bool unassigned, Guid? requestedTripId)
        {
            // The trip choices are exclusive, and the first that applies wins: a requested trip
            // id, else only work orders on any trip, else only those on none. With none of them
            // set, trips do not filter.
            if (requestedTripId.HasValue && requestedTripId.Value != Guid.Empty) workOrders = workOrders.Where(w => w.TripId == requestedTripId.Value);
            else if (tripRelatedOnly) workOrders = workOrders.Where(w => w.TripId != null);
            else if (unassigned) workOrders = workOrders.Where(w => w.TripId == null);
            if (statuses != null && statuses.Count > 0) workOrders = workOrders.Where(w => statuses.Contains(w.WorkOrderStatus));
            if (yardIds != null && yardIds.Count > 0) workOrders = workOrders.Where(w => yardIds.Contains(w.SourceYardId));
            // Work orders without a container type pass the truck filter; the others need a
            // container type linked to one of the truck types.
            if (truckTypes != null && truckTypes.Count > 0) workOrders = workOrders.Where(w => w.ContainerTypeId == null || w.DispatchContainerType.TruckContainerTypesXLinks.Any(x => truckTypes.Contains(x.TruckTypeId)));
            var today = DateTime.Today;
            var tomorrow = today.AddDays(1);
            // Day flags combine with OR, and with none set there is no date filter. Current and
            // past together give every work order dated before tomorrow.
            if (current || future || past)
                workOrders = workOrders.Where(w => (current && w.WorkOrderDate >= today && w.WorkOrderDate < tomorrow) || (future && w.WorkOrderDate >= tomorrow) || (past && w.WorkOrderDate < today));
            // Sorted by date, then number, and materialized so callers project in memory.
            return workOrders.OrderBy(w => w.WorkOrderDate).ThenBy(w => w.WorkOrderNumber).ToList();
        }

        /// <summary>
        /// Maps the work order, then fills display text from related rows, with empty strings where
        /// a related row is missing. The agreement priority is cast to PriorityType and shown by
        /// its enum name.
        /// </summary>
        private static WorkOrderInformation WorkOrderInfoOf(DispatchWorkOrder workOrder)
        {
            var info = new WorkOrderInformation();
            Mapper.Map(workOrder, info);
            info.CreatedBy = workOrder.User != null ? workOrder.User.UserName : string.Empty;
            info.Commodity = workOrder.Commodity != null ? workOrder.Commodity.PrintDescription : string.Empty;
            info.CommodityYardId = workOrder.Commodity != null ? workOrder.Commodity.YardId : null;
            info.DispatchContainer = workOrder.DispatchContainer != null ? workOrder.DispatchContainer.UserDispatchContainerNumber : string.Empty;
            info.Agreement = workOrder.DispatchAgreement != null ? workOrder.DispatchAgreement.DispatchAgreementNumber.ToString() : string.Empty;
            info.AgreementContainerType = workOrder.DispatchAgreement != null && workOrder.DispatchAgreement.DispatchContainerType != null ? workOrder.DispatchAgreement.DispatchContainerType.Type : string.Empty;
            info.AgreementPriority = workOrder.DispatchAgreement != null ? ((PriorityType)workOrder.DispatchAgreement.PriorityType).ToString() : string.Empty;
            return info;
        }

        private static List<WorkOrderListInformation> WorkOrderListOf(FenlaRaEntities context, IQueryable<DispatchWorkOrder> workOrders)
        {
            // Work orders are loaded sorted by number. The related ticket ids are then read in one
            // query and matched to each work order in memory.
            var list = workOrders.OrderBy(w => w.WorkOrderNumber).ToList();
            var ids = list.Select(w => w.Id).ToList();
            var tickets = context.TicketHeads.Where(t => t.RelatedWorkOrderId != null && ids.Contains(t.RelatedWorkOrderId.Value)).Select(t => new { t.Id, t.RelatedWorkOrderId }).ToList();
            // A work order without tickets gets an empty RelatedTicketIds. DriverName joins first
            // and last name with a space and trims, so a driver with no last name gives only the
            // first name.
            return list.Select(w => new WorkOrderListInformation
            {
                Id = w.Id, CustomerId = w.CustomerId, CustomerAddressId = w.CustomerAddressId, AgreementId = w.AgreementId, CommodityId = w.CommodityId,
                Customer = w.Customer != null ? DispatchCustomerName(w.Customer) : string.Empty,
                CustomerAddress = DispatchAddressLine(w.CustomerAddress),
                TaskType = w.DispatchTaskTypeFunction != null ? w.DispatchTaskTypeFunction.Name : string.Empty,
                ContainerType = w.DispatchContainerType != null ? w.DispatchContainerType.Type : string.Empty,
                Commodity = w.Commodity != null ? w.Commodity.PrintDescription : string.Empty,
                CommodityIds = w.CommodityId.HasValue ? new List<Guid> { w.CommodityId.Value } : new List<Guid>(),
                ContainerDescription = w.DispatchContainer != null ? w.DispatchContainer.Description : string.Empty,
                ContainerNumber = w.DispatchContainer != null ? w.DispatchContainer.DispatchContainerNumber : null,
                RelatedAgreementNumber = w.DispatchAgreement != null ? w.DispatchAgreement.DispatchAgreementNumber : null,
                HaulingFee = w.DispatchAgreement != null ? w.DispatchAgreement.HaulingFee : null,
                HaulingFreightRateId = w.DispatchAgreement != null ? w.DispatchAgreement.HaulingFreightRateId : null,
                WorkOrderNumber = w.WorkOrderNumber, WorkOrderStatus = w.WorkOrderStatus, Contact = w.Contact, WorkOrderDate = w.WorkOrderDate, PriorityType = w.PriorityType,
                UserWorkOrderNumber = w.UserWorkOrderNumber, SourceYard = w.Yard1 != null ? w.Yard1.Name : string.Empty, WorkOrderType = w.WorkOrderType,
                DateScheduled = w.DispatchTrip != null ? w.DispatchTrip.BeginDate : null,
                DriverName = w.DispatchTrip != null && w.DispatchTrip.Driver != null ? (w.DispatchTrip.Driver.FirstName + " " + w.DispatchTrip.Driver.LastName).Trim() : string.Empty,
                TruckNumber = w.DispatchTrip != null && w.DispatchTrip.Truck != null ? w.DispatchTrip.Truck.TruckNumber : string.Empty,
                RelatedTicketIds = tickets.Where(t => t.RelatedWorkOrderId == w.Id).Select(t => t.Id).ToList(), RelatedShipmentIds = new List<Guid>()
            }).ToList();
        }

        /// <summary>
        /// Builds the trip-planning row. Truck type ids come from the container type's truck links,
        /// and TaskTypes lists the task function's task types ordered by Sequence, each mapped with
        /// Mapper. A missing related row gives an empty string, a null or an empty list.
        /// </summary>
        private static WorkOrderTripRelatedListInformation WorkOrderTripRelatedOf(DispatchWorkOrder w)
        {
            return new WorkOrderTripRelatedListInformation
            {
                Id = w.Id, YardId = w.SourceYardId, TripId = w.TripId, TripNumber = w.DispatchTrip != null ? w.DispatchTrip.TripNumber : null,
                TruckTypeIds = w.DispatchContainerType != null ? w.DispatchContainerType.TruckContainerTypesXLinks.Select(x => x.TruckTypeId).ToList() : new List<Guid>(),
                Customer = w.Customer != null ? DispatchCustomerName(w.Customer) : string.Empty, CustomerId = w.CustomerId, CustomerAddressId = w.CustomerAddressId,
                TaskType = w.DispatchTaskTypeFunction != null ? w.DispatchTaskTypeFunction.Name : string.Empty,
                ContainerType = w.DispatchContainerType != null ? w.DispatchContainerType.Type : string.Empty,
                Commodity = w.Commodity != null ? w.Commodity.PrintDescription : string.Empty, ContainerId = w.DispatchContainerId,
                ContainerDescription = w.DispatchContainer != null ? w.DispatchContainer.Description : string.Empty,
                RelatedAgreementNumber = w.DispatchAgreement != null ? w.DispatchAgreement.DispatchAgreementNumber : null,
                WorkOrderNumber = w.WorkOrderNumber, WorkOrderStatus = w.WorkOrderStatus, Contact = w.Contact, WorkOrderDate = w.WorkOrderDate, PriorityType = w.PriorityType,
                UserWorkOrderNumber = w.UserWorkOrderNumber, SourceYard = w.Yard1 != null ? w.Yard1.Name : string.Empty, WorkOrderType = w.WorkOrderType,
                TaskTypes = w.DispatchTaskTypeFunction != null ? w.DispatchTaskTypeFunction.DispatchTaskTypes.OrderBy(t => t.Sequence).Select(t =>
                {
                    var type = new DispatchTaskTypeInformation();
                    Mapper.Map(t, type);
                    return type;
                }).ToList() : new List<DispatchTaskTypeInformation>()
            };
        }
    }
}
