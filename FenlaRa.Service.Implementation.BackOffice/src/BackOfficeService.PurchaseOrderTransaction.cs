/*
 * Reads, saves, lists, searches and prints purchase orders, with their items kept as child rows
 * ordered by Sequence. GetPurchaseOrder for editing takes or refreshes a per-user, per-workstation
 * lock on the order head. SavePurchaseOrder keeps that lock as it was, whatever the incoming data
 * holds. SavePurchaseOrder also makes the stored items match the incoming list exactly. The list
 * and search methods share PurchaseOrderQuery for filtering and PurchaseOrderListOf for building
 * rows. PurchaseOrderListOf reads all customers, yards and items for a page in a few batch queries
 * rather than once per order. UpdatePurchaseItem only moves the used weight on existing lines.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region PurchaseOrderTransaction
        public GetPurchaseOrderResponse GetPurchaseOrder(GetPurchaseOrderRequest request)
        {
            return Run(request, context =>
            {
                var head = context.PurchaseOrderHeads.FirstOrDefault(p => p.Id == request.Id);
                if (head == null) return new GetPurchaseOrderResponse { FailureInformation = "Purchase order not found", ItemLockEnum = ItemLockEnum.ItemDoesNotExist };
                var response = new GetPurchaseOrderResponse { Success = true, ItemLockEnum = ItemLockEnum.ItemIsNotLocked };
                if (request.ForEdit)
                {
                    // The acting user is CurrentUserId, or UserId when CurrentUserId is empty. The
                    // same choice is made wherever a user is stamped in this file.
                    var userId = request.CurrentUserId != Guid.Empty ? request.CurrentUserId : request.UserId;
                    // A lock held by another user is only reported, never taken over. The holder's
                    // name and workstation are returned for display.
                    if (head.LockedByUserId != null && head.LockedByUserId != userId)
                    {
                        response.ItemLockEnum = ItemLockEnum.ItemIsLocked;
                        response.ItemLockedBy = context.Users.Where(u => u.Id == head.LockedByUserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty;
                        response.ItemLockedOnWorkstation = head.LockedWorkstation ?? string.Empty;
                    }
                    else
                    {
                        // When the caller already holds the lock, the result tells whether it is
                        // on the same workstation. Either way the lock is written again with a
                        // fresh time and the caller's workstation.
                        if (head.LockedByUserId == userId)
                            response.ItemLockEnum = head.LockedWorkstation == request.Workstation ? ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation : ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation;
                        head.LockedByUserId = userId;
                        head.LockedOn = DateTime.Now;
                        head.LockedWorkstation = request.Workstation;
                        if (!request.BypassSave) context.SaveChanges();
                    }
                }
                // Mapping happens after the lock is set, so the returned order shows the lock as
                // it now stands.
                Mapper.Map(head, response.PurchaseOrder);
                response.PurchaseOrder.CreatedBy = context.Users.Where(u => u.Id == head.CreatedByUserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty;
                response.PurchaseOrder.Items.AddRange(PurchaseOrderItemsOf(context, new List<Guid> { head.Id }));
                return response;
            });
        }

        public SavePurchaseOrderResponse SavePurchaseOrder(SavePurchaseOrderRequest request)
        {
            return Run(request, context =>
            {
                var info = request.PurchaseOrder;
                if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                var head = context.PurchaseOrderHeads.FirstOrDefault(p => p.Id == info.Id);
                if (head == null)
                {
                    head = new PurchaseOrderHead { Id = info.Id, DateCreated = DateTime.Now };
                    context.PurchaseOrderHeads.Add(head);
                    // A new order with no number gets the highest existing number plus one. For
                    // example, a highest of 1041 gives 1042, and an empty table gives 1.
                    if (info.OrderNumber == 0) info.OrderNumber = (context.PurchaseOrderHeads.Select(p => (long?)p.OrderNumber).Max() ?? 0) + 1;
                    if (info.CreatedByUserId == Guid.Empty) info.CreatedByUserId = request.CurrentUserId != Guid.Empty ? request.CurrentUserId : request.UserId;
                    // The creation time is put into info because info is mapped onto head next.
                    info.DateCreated = head.DateCreated;
                }
                // The lock fields are saved before mapping and restored after it, so saving an
                // order cannot change who holds its lock.
                var locked = new { head.LockedByUserId, head.LockedOn, head.LockedWorkstation };
                Mapper.Map(info, head);
                head.LockedByUserId = locked.LockedByUserId;
                head.LockedOn = locked.LockedOn;
                head.LockedWorkstation = locked.LockedWorkstation;
                head.LastModified = DateTime.Now;
                // The void stamp is only written the first time the status is Void. Later saves
                // find VoidDate already set and keep the original date and user.
                if (head.Status == (int)PurchaseOrderStatus.Void && head.VoidDate == null)
                {
                    head.VoidDate = DateTime.Now;
                    head.VoidedByUserId = info.VoidedByUserId ?? (request.CurrentUserId != Guid.Empty ? request.CurrentUserId : request.UserId);
                }
                var existing = context.PurchaseOrderItems.Where(i => i.PurchaseOrderHeadId == head.Id).ToList();
                var keptIds = new List<Guid>();
                var sequence = 1;
                // Items are renumbered 1, 2, 3… in the order the request lists them. Any new ids
                // are written back into the request objects.
                foreach (var itemInfo in info.Items)
                {
                    if (itemInfo.Id == Guid.Empty) itemInfo.Id = Guid.NewGuid();
                    var item = existing.FirstOrDefault(i => i.Id == itemInfo.Id);
                    if (item == null)
                    {
                        item = new PurchaseOrderItem { Id = itemInfo.Id, DateCreated = DateTime.Now };
                        context.PurchaseOrderItems.Add(item);
                        itemInfo.DateCreated = item.DateCreated;
                    }
                    Mapper.Map(itemInfo, item);
                    item.PurchaseOrderHeadId = head.Id;
                    item.Sequence = sequence++;
                    // For example, a price of 0.125 on weight 3 gives 0.375, which to-even
                    // rounding makes 0.38.
                    item.ExtendedAmount = Math.Round(item.Price * item.OrderWeight, 2);
                    keptIds.Add(item.Id);
                }
                // Stored items whose ids are not in the incoming list are deleted, so the order
                // ends up holding exactly the items sent.
                context.PurchaseOrderItems.RemoveRange(existing.Where(i => !keptIds.Contains(i.Id)));
                if (!request.BypassSave) context.SaveChanges();
                return new SavePurchaseOrderResponse { Success = true };
            });
        }

        public GetPurchaseOrderListResponse GetPurchaseOrderList(GetPurchaseOrderListRequest request)
        {
            return Run(request, context =>
            {
                var orders = PurchaseOrderQuery(context, request.IncludeFinished, request.IncludeVoided, request.Yards, request.CustomerId);
                if (request.ForScrapBuy)
                {
                    var now = DateTime.Now;
                    // For scrap buying, only orders in effect now are kept. A missing BeginDate or
                    // EndDate leaves that side open.
                    orders = orders.Where(p => (p.BeginDate == null || p.BeginDate <= now) && (p.EndDate == null || p.EndDate >= now));
                }
                var response = new GetPurchaseOrderListResponse { Success = true };
                response.PurchaseOrders.AddRange(PurchaseOrderListOf(context, orders.OrderByDescending(p => p.OrderNumber).ToList(), request.FullData));
                return response;
            });
        }

        public SearchPurchaseOrderResponse SearchPurchaseOrder(SearchPurchaseOrderRequest request)
        {
            return Run(request, context =>
            {
                var orders = PurchaseOrderQuery(context, request.IncludeFinished, request.IncludeVoided, request.Yards, request.CustomerId);
                var text = (request.SearchText ?? string.Empty).Trim();
                if (text.Length > 0)
                {
                    long number;
                    // A numeric text also matches the order number exactly. Non-numeric text is
                    // only matched by substring against the descriptions, the order numbers the
                    // customer and ship-to gave, and the customer's company or names.
                    var isNumber = long.TryParse(text, out number);
                    orders = orders.Where(p => p.Description.Contains(text) || p.CustomerOrderNumber.Contains(text) || p.ShipToOrderNumber.Contains(text) || (isNumber && p.OrderNumber == number) ||
                                               context.Customers.Any(c => c.Id == p.CustomerId && (c.Company.Contains(text) || c.LastName.Contains(text) || c.FirstName.Contains(text))));
                }
                var take = request.Take > 0 ? request.Take : 50;
                var page = request.Page > 0 ? request.Page : 1;
                // The count is taken before paging. For example, 120 matches with the default take
                // of 50 gives 3 pages.
                var count = orders.Count();
                var response = new SearchPurchaseOrderResponse { Success = true, Page = page, TotalPages = (count + take - 1) / take, PaginatedId = request.PaginatedId };
                foreach (var order in PurchaseOrderListOf(context, orders.OrderByDescending(p => p.OrderNumber).Skip((page - 1) * take).Take(take).ToList(), request.FullData))
                    response.Collection.Add(order);
                return response;
            });
        }

        public UpdatePurchaseItemResponse UpdatePurchaseItem(UpdatePurchaseItemRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.Items.Select(i => i.Id).ToList();
                var items = context.PurchaseOrderItems.Where(i => ids.Contains(i.Id)).ToList();
                foreach (var info in request.Items)
                {
                    var item = items.FirstOrDefault(i => i.Id == info.Id);
                    // If any id is missing, the method returns a failure and never reaches its own
                    // SaveChanges.
                    if (item == null) return new UpdatePurchaseItemResponse { FailureInformation = "Purchase order item not found" };
                    item.WeightUsed = info.WeightUsed;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new UpdatePurchaseItemResponse { Success = true };
            });
        }

        public GetPurchaseOrderReportResponse GetPurchaseOrderReport(GetPurchaseOrderReportRequest request)
        {
            return Run(null, context =>
            {
                // The order id is the first non-empty Guid among the report parameters.
                var id = request.Parameters.Where(p => p.GuidValue != Guid.Empty).Select(p => p.GuidValue).FirstOrDefault();
                var head = context.PurchaseOrderHeads.FirstOrDefault(p => p.Id == id);
                if (head == null) return new GetPurchaseOrderReportResponse { FailureInformation = "Purchase order not found" };
                // An empty Yard or Customer stands in when none is found, so the report fields
                // below read as null rather than failing. The ship-to party instead becomes empty
                // strings.
                var yard = context.Yards.FirstOrDefault(y => y.Id == head.YardId) ?? new Yard();
                var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId) ?? new Customer();
                var shipTo = head.SellToId == null ? null : context.Customers.FirstOrDefault(c => c.Id == head.SellToId);
                var response = new GetPurchaseOrderReportResponse { Success = true };
                // One report row is made per item, in sequence order, and each row repeats the
                // order's header, yard and customer data.
                foreach (var item in context.PurchaseOrderItems.Where(i => i.PurchaseOrderHeadId == head.Id).OrderBy(i => i.Sequence).ToList())
                    response.ReportItems.Add(new PurchaseOrderPrintReportInformation
                    {
                        PurchaseOrderHeadId = head.Id, YardName = yard.Name, YardAddress1 = yard.Address1, YardAddress2 = yard.Address2, City = yard.City, YardState = yard.State, YardCountry = yard.Country,
                        Zip = yard.Zip, Phone = yard.Phone, DateCreated = head.DateCreated, BeginDate = head.BeginDate, EndDate = head.EndDate, CustomerName = CustomerDisplayName(customer),
                        CustomerAddress1 = customer.Address1, CustomerAddress2 = customer.Address2, CustomerCity = customer.City, CustomerState = customer.State, CustomerCountry = customer.Country,
                        CustomerZip = customer.Zip, OrderDescription = head.Description, PurchaseOrderNumber = head.OrderNumber, OrderItemId = item.Id, OrderWeight = item.OrderWeight,
                        UnitOfMeasure = item.UnitOfMeasure, Price = item.Price, ExtendedAmount = item.ExtendedAmount, PrintDescription = item.PrintDescription, CommodityId = item.CommodityId,
                        AllowAdditionalMaterials = head.AllowAddMaterials, Notes = head.Notes, PrintNotes = head.PrintNotes, CustomerOrderNumber = head.CustomerOrderNumber, ShipToOrderNumber = head.ShipToOrderNumber,
                        ShipToName = shipTo == null ? string.Empty : CustomerDisplayName(shipTo), ShipToAddress1 = shipTo == null ? string.Empty : shipTo.Address1,
                        ShipToAddress2 = shipTo == null ? string.Empty : shipTo.Address2, ShipToCity = shipTo == null ? string.Empty : shipTo.City, ShipToState = shipTo == null ? string.Empty : shipTo.State,
                        ShipToCountry = shipTo == null ? string.Empty : shipTo.Country, ShipToZip = shipTo == null ? string.Empty : shipTo.Zip
                    });
                return response;
            });
        }

        private static IQueryable<PurchaseOrderHead> PurchaseOrderQuery(FenlaRaEntities context, bool includeFinished, bool includeVoided, List<Guid> yards, Guid customerId)
        {
            // The status is cast to int in a local first, because the Status column is compared as
            // an int inside the query.
            var voided = (int)PurchaseOrderStatus.Void;
            var orders = context.PurchaseOrderHeads.AsQueryable();
            if (!includeFinished) orders = orders.Where(p => !p.IsFinished);
            if (!includeVoided) orders = orders.Where(p => p.Status != voided);
            // A null or empty yard list and an empty customer id each mean no filter on that
            // field.
            if (yards != null && yards.Count > 0) orders = orders.Where(p => yards.Contains(p.YardId));
            if (customerId != Guid.Empty) orders = orders.Where(p => p.CustomerId == customerId);
            return orders;
        }

        /// <summary>The items of the orders, in their orders' sequence.</summary>
        private static List<PurchaseOrderItemInformation> PurchaseOrderItemsOf(FenlaRaEntities context, List<Guid> headIds)
        {
            // Sorting by Sequence across all the heads keeps each order's items in sequence once
            // they are grouped per order later.
            return context.PurchaseOrderItems.Where(i => headIds.Contains(i.PurchaseOrderHeadId)).OrderBy(i => i.Sequence).ToList().Select(i =>
            {
                var item = new PurchaseOrderItemInformation();
                Mapper.Map(i, item);
                return item;
            }).ToList();
        }

        /// <summary>The orders as listed, their customers, yards and items read once for all of them.</summary>
        private static List<PurchaseOrderListInformation> PurchaseOrderListOf(FenlaRaEntities context, List<PurchaseOrderHead> heads, bool fullData)
        {
            // Customer, sell-to and carrier ids are gathered into one distinct set, so all three
            // names come from a single customers query. Null ids are skipped.
            var customerIds = heads.Select(h => (Guid?)h.CustomerId).Concat(heads.Select(h => h.SellToId)).Concat(heads.Select(h => h.CarrierId))
                .Where(id => id != null).Select(id => id.Value).Distinct().ToList();
            var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToList();
            Func<Guid?, string> customerName = id =>
            {
                var customer = id == null ? null : customers.FirstOrDefault(c => c.Id == id.Value);
                // An id that is null or not found gives an empty name.
                return customer == null ? string.Empty : CustomerDisplayName(customer);
            };
            var yardIds = heads.Select(h => h.YardId).Distinct().ToList();
            var yards = context.Yards.Where(y => yardIds.Contains(y.Id)).Select(y => new { y.Id, y.Name }).ToList();
            var allItems = PurchaseOrderItemsOf(context, heads.Select(h => h.Id).ToList());
            var list = new List<PurchaseOrderListInformation>();
            foreach (var head in heads)
            {
                var item = new PurchaseOrderListInformation();
                Mapper.Map(head, item);
                item.Customer = customerName(head.CustomerId);
                item.Yard = yards.Where(y => y.Id == head.YardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty;
                item.SellTo = customerName(head.SellToId);
                item.Carrier = customerName(head.CarrierId);
                var items = allItems.Where(i => i.PurchaseOrderHeadId == head.Id).ToList();
                // The commodity summary is the items' print descriptions joined by ", ". The items
                // themselves are only attached when fullData is set.
                item.Commodities = string.Join(", ", items.Select(i => i.PrintDescription));
                if (fullData) item.Items.AddRange(items);
                list.Add(item);
            }
            return list;
        }
        #endregion
    }
}
