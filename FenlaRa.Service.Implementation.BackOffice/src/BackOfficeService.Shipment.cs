/*
 * Serves the back office's shipment screens: it searches, pages and looks up shipment heads,
 * suggests internal shipment numbers, and saves heads and their items. Every public method passes
 * a lambda to Run, which supplies the entity context. Reads build a query with ShipmentFilter and
 * ShipmentSearchText, and ShipmentPage then counts, orders, pages and shapes it, writing the
 * paging fields and tile list onto the response as side effects. Saves go through ShipmentSaveHead
 * and ShipmentSaveItem, which only stage changes in the context. The public method then calls
 * SaveChanges once unless the request sets BypassSave, so a caller can batch several calls into
 * one save.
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
        #region Shipment
        public SearchShipmentResponse SearchShipment(SearchShipmentRequest request)
        {
            // The customer filter applies only when IsByCustomer is set, so a CustomerId sent
            // without that flag is ignored. The with-pack-list switch is always off on this path,
            // while LooseOnly and NoCarrier pass straight through.
            return Run(request, context =>
            {
                var query = ShipmentFilter(context, request.Yards, request.Status, request.IsByCustomer ? request.CustomerId : null, false, request.LooseOnly, request.NoCarrier);
                // The text search narrows the filtered query instead of replacing it, so the yard,
                // status and customer rules still hold for every text match.
                query = ShipmentSearchText(context, query, request.SearchText);
                var response = new SearchShipmentResponse { Success = true };
                // ShipmentPage writes Page, TotalPages and PaginatedId onto the response it is
                // handed and appends one tile per row to CustomShipmentInfo, besides returning the
                // rows themselves.
                response.Shipments = ShipmentPage(context, query, request, response, response.CustomShipmentInfo);
                return response;
            });
        }

        public AutoCompleteSuggestionsResponse GetShipmentAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var response = new AutoCompleteSuggestionsResponse { Success = true };
                // A null search text becomes empty, and every number starts with the empty string,
                // so a blank request returns the first MaxReturn internal numbers in sort order.
                var text = request.SearchText ?? string.Empty;
                // Distinct runs before OrderBy and Take, so a repeated internal number uses one
                // suggestion slot. The order is string order, so a number ending in 10 sorts ahead
                // of one ending in 9 when both share a prefix.
                foreach (var number in context.ShipmentHeads.Where(s => s.InternalShipmentNumber.StartsWith(text)).Select(s => s.InternalShipmentNumber).Distinct().OrderBy(n => n).Take(request.MaxReturn).ToList())
                    response.AutoCompleteSuggestionsList.Add(new AutoCompleteSuggestionsInformation { Suggestion = number });
                return response;
            });
        }

        public SaveShipmentResponse SaveShipment(SaveShipmentRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Shipment;
                // A missing Shipment object and an empty contract Id give the same refusal, before
                // any database lookup is made.
                if (information == null || information.ContractHeadId == Guid.Empty) return new SaveShipmentResponse { FailureInformation = "A shipment needs a contract" };
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == information.ContractHeadId);
                if (contract == null) return new SaveShipmentResponse { FailureInformation = "Contract not found" };
                // A null result means the request creates a new shipment with the given Id, which
                // happens inside ShipmentSaveHead.
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == information.Id);
                // Only an existing shipment that carries a lock user is checked. When
                // ShippingLockStateOf reports it as locked for this request, the save is refused
                // and the message names the lock holder and the workstation.
                if (shipment != null && shipment.ShipmentLockedByUserId != null
                    && ShippingLockStateOf(shipment.ShipmentLockedByUserId, shipment.ShipmentLockedOn, shipment.ShipmentLockedWorkstation, request, 4) == ItemLockEnum.ItemIsLocked)
                    return new SaveShipmentResponse { FailureInformation = "Shipment " + shipment.ShipmentNumber + " is locked by " + ShippingLockUserName(context, shipment.ShipmentLockedByUserId) + " on workstation " + shipment.ShipmentLockedWorkstation };
                // A pack list may sit on one non-void shipment only. The shipment being saved is
                // skipped by the check, so re-saving it with its own pack list passes, and the
                // pack list of a voided shipment can be reused.
                if (information.PackListHeadId != null && context.ShipmentHeads.Any(s => s.Id != information.Id && s.PackListHeadId == information.PackListHeadId && s.ShipmentStatus != (int)ShipmentStatus.Void))
                    return new SaveShipmentResponse { FailureInformation = "The pack list is already on another shipment" };
                // ShipmentSaveHead also writes the items, numbers a new shipment and moves the
                // pack list and its packs to their new statuses, so all of that is staged before
                // the single save below.
                ShipmentSaveHead(context, request, information, shipment, request.VoidExistingTicket);
                // With BypassSave set nothing is written here, and the staged changes stay in the
                // context for the caller to save.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveShipmentResponse { Success = true };
            });
        }

        public SaveShipmentItemsResponse SaveShipmentItems(SaveShipmentItemsRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                if (shipment == null) return new SaveShipmentItemsResponse { FailureInformation = "Shipment not found" };
                // A null item list is treated as empty, so the call can update just MillTicket and
                // DateDelivered.
                foreach (var itemInformation in request.ShipmentItems ?? new List<ShipmentItemInformation>())
                {
                    // Each item is forced onto this shipment, whatever ShipmentHeadId it arrived
                    // with.
                    itemInformation.ShipmentHeadId = shipment.Id;
                    ShipmentSaveItem(context, itemInformation);
                }
                // A null value leaves the stored field as it is, so neither field can be cleared
                // through this call.
                if (request.MillTicket != null) shipment.MillTicket = request.MillTicket;
                if (request.DateDelivered != null) shipment.DateDelivered = request.DateDelivered;
                // Change detection runs before the local cache is read, so the states of the items
                // added or edited above are current.
                context.ChangeTracker.DetectChanges();
                // The local cache holds the items this context tracks, including ones
                // ShipmentSaveItem just added that the database does not have yet. Void items are
                // dropped here.
                var items = context.ShipmentItems.Local.Where(i => i.ShipmentHeadId == shipment.Id && i.ShipmentItemStatus != (int)ShipmentItemStatus.Void).ToList();
                // Stored items come from the database. Rows the context already tracks come back
                // as the same objects, so Union, which compares by reference, counts each item
                // once.
                var stored = context.ShipmentItems.Where(i => i.ShipmentHeadId == shipment.Id).ToList();
                // The void filter runs again because the stored rows can include void items.
                // Example: stored items of 20000 and 18000 mill net plus a new item of 5000 give a
                // MillNetWeight of 43000.
                shipment.MillNetWeight = stored.Union(items).Where(i => i.ShipmentItemStatus != (int)ShipmentItemStatus.Void).Sum(i => i.MillNetWeight);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveShipmentItemsResponse { Success = true };
            });
        }

        public GetShipmentResponse GetShipment(GetShipmentRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.Id);
                if (shipment == null) return new GetShipmentResponse { FailureInformation = "Shipment not found" };
                // ShippingShipmentInfo adds the items with their contract items and materials,
                // plus the invoice, pack list, contract, customer and container details.
                return new GetShipmentResponse { Shipment = ShippingShipmentInfo(context, shipment), Success = true };
            });
        }

        public GetShipmentsByCustomerResponse GetShipmentsByCustomer(GetShipmentsByCustomerRequest request)
        {
            return Run(request, context =>
            {
                // A null id list becomes empty, which matches no shipment and yields an empty
                // result.
                var ids = request.CustomerIds ?? new List<Guid>();
                // A shipment belongs to a customer when that customer is either its ship-to or its
                // bill-to.
                var query = context.ShipmentHeads.Where(s => ids.Contains(s.ShipToId) || ids.Contains(s.BillToId));
                DateTime date;
                // The dates arrive as text and are parsed with TryParse under the current culture.
                // Text that does not parse leaves that side of the range open, and the start bound
                // is inclusive at the exact time given.
                if (DateTime.TryParse(request.StartDate, out date)) query = query.Where(s => s.DateCreated >= date);
                if (DateTime.TryParse(request.EndDate, out date))
                {
                    // The end date moves to midnight of the following day and is compared with
                    // less-than, so shipments created at any time on the end day are included.
                    var end = date.Date.AddDays(1);
                    query = query.Where(s => s.DateCreated < end);
                }
                var response = new GetShipmentsByCustomerResponse { Success = true };
                // Each head is expanded by ShippingShipmentInfo, which runs several queries per
                // shipment, so the cost grows with the number of shipments returned.
                foreach (var shipment in query.OrderBy(s => s.ShipmentNumber).ToList()) response.Shipments.Add(ShippingShipmentInfo(context, shipment));
                return response;
            });
        }

        public GetShipmentsByIdListResponse GetShipmentsByIdList(GetShipmentsByIdListRequest request)
        {
            return Run(request, context =>
            {
                // Ids that are not found are skipped silently. Results follow shipment number
                // order, not the order of the given list.
                var ids = request.ShipmentIdList ?? new List<Guid>();
                var response = new GetShipmentsByIdListResponse { Success = true };
                foreach (var shipment in context.ShipmentHeads.Where(s => ids.Contains(s.Id)).OrderBy(s => s.ShipmentNumber).ToList())
                    response.ShipmentHeadInformationList.Add(ShippingShipmentInfo(context, shipment));
                return response;
            });
        }

        public GetShipmentsByStatusResponse GetShipmentsByStatus(GetShipmentsByStatusRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetShipmentsByStatusResponse { Success = true };
                // The status is cast to a plain value, so a status is always given here, and void
                // shipments come back only when void is the status asked for. ShippingShipmentList
                // orders the rows by shipment number, newest first.
                response.Shipments.AddRange(ShippingShipmentList(context, ShipmentFilter(context, request.YardIds, (ShipmentStatus)request.Status, null, request.WithPackList, false, false)));
                return response;
            });
        }

        public GetShipmentsByStatusForMobileResponse GetShipmentsByStatusForMobile(GetShipmentsByStatusForMobileRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetShipmentsByStatusForMobileResponse { Success = true };
                // Uses the same filter as GetShipmentsByStatus, but each head is expanded in full
                // with its items and ordered by shipment number ascending.
                foreach (var shipment in ShipmentFilter(context, request.YardIds, (ShipmentStatus)request.Status, null, request.WithPackList, false, false).OrderBy(s => s.ShipmentNumber).ToList())
                    response.Shipments.Add(ShippingShipmentInfo(context, shipment));
                return response;
            });
        }

        public GetShipmentsByContractResponse GetShipmentsByContract(GetShipmentsByContractRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetShipmentsByContractResponse { Success = true };
                // Every shipment of the contract is returned, void ones included.
                foreach (var shipment in context.ShipmentHeads.Where(s => s.ContractHeadId == request.ContractId).OrderBy(s => s.ShipmentNumber).ToList())
                    response.Shipments.Add(ShippingShipmentInfo(context, shipment));
                return response;
            });
        }

        /// <summary>
        /// Shipments of the given yards and status (all but void when none is given), of a customer, with a pack
        /// list only, loose (without a pack list) only, or without a carrier only.
        /// </summary>
        private static IQueryable<ShipmentHead> ShipmentFilter(FenlaRaEntities context, List<Guid> yards, ShipmentStatus? status, Guid? customerId, bool withPackList, bool looseOnly, bool noCarrier)
        {
            var query = context.ShipmentHeads.AsQueryable();
            // A null or empty yard list means every yard.
            if (yards != null && yards.Count > 0) query = query.Where(s => yards.Contains(s.YardId));
            if (status != null)
            {
                // The status is turned into its int value outside the expression, so the query
                // compares the stored int column with a captured number.
                var value = (int)status.Value;
                query = query.Where(s => s.ShipmentStatus == value);
            }
            else
            {
                var voided = (int)ShipmentStatus.Void;
                query = query.Where(s => s.ShipmentStatus != voided);
            }
            // Matches a shipment whose ship-to or bill-to is the customer.
            if (customerId != null) query = query.Where(s => s.ShipToId == customerId || s.BillToId == customerId);
            // withPackList and looseOnly exclude each other, so when both are set no shipment can
            // match.
            if (withPackList) query = query.Where(s => s.PackListHeadId != null);
            if (looseOnly) query = query.Where(s => s.PackListHeadId == null);
            if (noCarrier) query = query.Where(s => s.CarrierId == null);
            return query;
        }

        /// <summary>
        /// Narrows a shipment query to heads whose shipment number equals the text, or whose
        /// internal, booking, container, seal, order, ship-to order or vehicle number contains it,
        /// or whose ship-to, bill-to or contract matches it. Empty or null text returns the query
        /// unchanged.
        /// </summary>
        private static IQueryable<ShipmentHead> ShipmentSearchText(FenlaRaEntities context, IQueryable<ShipmentHead> query, string searchText)
        {
            var text = searchText ?? string.Empty;
            if (text == string.Empty) return query;
            long number;
            // Text that is not a whole number becomes -1, so the numeric matches on shipment and
            // contract number only hit a stored -1 and the text comparisons carry the search.
            // Example: "1234" matches shipment 1234 and also any internal number that contains
            // "1234".
            if (!long.TryParse(text, out number)) number = -1;
            // These two queries are not run here. They are composed into the returned query, and
            // the database evaluates them together with it.
            var customerIds = context.Customers.Where(c => c.Company.Contains(text) || c.LastName.Contains(text) || c.CustomerNumber.Contains(text)).Select(c => c.Id);
            var contractIds = context.ContractHeads.Where(c => c.ContractNumber == number || c.ContractDescription.Contains(text)).Select(c => c.Id);
            // The conditions are joined with OR, so a hit on any single field keeps the shipment,
            // and Contains on text becomes a substring match.
            return query.Where(s => s.ShipmentNumber == number || s.InternalShipmentNumber.Contains(text) || s.BookingNumber.Contains(text) || s.ContainerNumber.Contains(text)
                                    || s.SealNumber.Contains(text) || s.OrderNumber.Contains(text) || s.ShipToOrderNumber.Contains(text) || s.DeliveryVehicleIdNumber.Contains(text)
                                    || customerIds.Contains(s.ShipToId) || customerIds.Contains(s.BillToId) || contractIds.Contains(s.ContractHeadId));
        }

        /// <summary>
        /// One page (1-based; all when Take is 0) of the shipments, newest first, with their tiles.
        /// </summary>
        private static List<ShipmentExtendedListInformation> ShipmentPage(FenlaRaEntities context, IQueryable<ShipmentHead> query, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other.PaginatedRequest request, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other.PaginatedResponse response, List<ShipmentListCustomTileInformation> tiles)
        {
            // The count is taken on the filtered query before paging, so TotalPages reflects every
            // match.
            var count = query.Count();
            // The newest creation date comes first, and the shipment number breaks ties so that
            // pages stay stable when dates are equal.
            var ordered = query.OrderByDescending(s => s.DateCreated).ThenByDescending(s => s.ShipmentNumber);
            // A page of 0 or below is treated as page 1.
            var page = Math.Max((int)request.Page, 1);
            // Example: Take 20 on page 3 skips 40 rows and reads rows 41 to 60. A Take of 0 or
            // below loads every row.
            var shipments = request.Take > 0 ? ordered.Skip((page - 1) * request.Take).Take(request.Take).ToList() : ordered.ToList();
            response.Page = page;
            // This is ceiling division: 45 matches with Take 20 give (45 + 19) / 20 = 3 pages.
            // Without a Take the whole set is one page, or zero pages when nothing matched.
            response.TotalPages = request.Take > 0 ? (count + request.Take - 1) / request.Take : (count > 0 ? 1 : 0);
            response.PaginatedId = request.PaginatedId;
            // The tiles are filled from the shaped rows, so they repeat data already in the list
            // and cost no extra query.
            var list = ShippingShipmentExtendedList(context, shipments);
            foreach (var s in list)
                tiles.Add(new ShipmentListCustomTileInformation
                {
                    Id = s.Id,
                    ShipmentNumber = s.ShipmentNumber,
                    InternalShipmentNumber = s.InternalShipmentNumber,
                    CompanyName = s.ShipToCompany,
                    Description = s.ContractDescription,
                    Text1 = s.BillToCompany,
                    Text2 = s.BillOfLading,
                    Text3 = s.TruckNumber,
                    Text4 = s.Driver,
                    DateInFilter = s.DateInFilter,
                    ContractId = s.ContractId,
                    ShipToId = s.ShipToCompanyId,
                    YardId = s.YardId,
                    ContainerNumber = s.ContainerNumber
                });
            return list;
        }

        /// <summary>
        /// Writes a shipment head and its items; numbers a new one; keeps the net weights; puts its pack list (and
        /// that list's packs) on the shipment, shipped when the shipment closes, or back to held when it is voided
        /// or the list is taken off.
        /// </summary>
        private static ShipmentHead ShipmentSaveHead(FenlaRaEntities context, BaseRequest request, ShipmentHeadInformation information, ShipmentHead shipment, bool voidExistingTicket)
        {
            // The void state and the pack list are captured before the copy overwrites them,
            // because the steps below act on the change from old to new.
            var wasVoid = shipment != null && shipment.ShipmentStatus == (int)ShipmentStatus.Void;
            var oldPackListId = shipment == null ? null : shipment.PackListHeadId;
            if (shipment == null)
            {
                // A new head keeps the Id the caller chose, so the caller can link other records
                // to it before anything is saved.
                shipment = new ShipmentHead { Id = information.Id, DateCreated = DateTime.Now, CreatedByUserId = request.UserId };
                context.ShipmentHeads.Add(shipment);
            }
            // Identity, creation, numbering, the invoice link, lock fields and void stamps are
            // excluded from the copy, so a client cannot set them through a save. Only the code
            // below or other calls write them.
            ShippingCopy(information, shipment, "Id", "DateCreated", "CreatedByUserId", "ShipmentNumber", "InvoiceHeadId", "ShipmentLockedByUserId", "ShipmentLockedOn", "ShipmentLockedWorkstation", "VoidDate", "VoidedByUserId");
            // A zero number means the head has none yet. A number sent by the caller is kept;
            // otherwise ShippingNextNumber gives the next one, which is never at or below the
            // highest shipment number in any yard.
            if (shipment.ShipmentNumber == 0)
            {
                if (information.ShipmentNumber != 0) shipment.ShipmentNumber = information.ShipmentNumber;
                else
                {
                    shipment.ShipmentNumber = ShippingNextNumber(context, shipment.YardId, NextNumberType.Shipment, context.ShipmentHeads.Select(s => (long?)s.ShipmentNumber).Max() ?? 0);
                    var yard = context.Yards.FirstOrDefault(y => y.Id == shipment.YardId);
                    // The internal number is the yard's trimmed prefix followed by the number, so
                    // prefix " SH " and number 1234 give "SH1234". With no yard or no prefix it is
                    // just "1234". A caller-given number leaves the copied internal number as it
                    // came.
                    shipment.InternalShipmentNumber = (yard == null || yard.CustomerNumberPrefix == null ? string.Empty : yard.CustomerNumberPrefix.Trim()) + shipment.ShipmentNumber;
                }
            }
            // A net weight is derived only when a gross or tare weight is present: gross 32000 and
            // tare 12000 give 20000, while both at zero leave the copied net untouched. The scale
            // weights follow the same rule.
            if (shipment.GrossWeight != 0 || shipment.TareWeight != 0) shipment.NetWeight = shipment.GrossWeight - shipment.TareWeight;
            if (shipment.ScaleGrossWeight != 0 || shipment.ScaleTareWeight != 0) shipment.ScaleNetWeight = shipment.ScaleGrossWeight - shipment.ScaleTareWeight;
            var status = (ShipmentStatus)shipment.ShipmentStatus;
            // The ship date is stamped once, on the first save in the closed or shipped state, and
            // later saves never move it.
            if ((status == ShipmentStatus.Closed || status == ShipmentStatus.Shipped) && shipment.DateShipped == null) shipment.DateShipped = DateTime.Now;
            // The void side effects run only on the transition into void, so re-saving a void
            // shipment neither restamps the date nor adds a second void reason.
            if (status == ShipmentStatus.Void && !wasVoid)
            {
                shipment.VoidDate = DateTime.Now;
                shipment.VoidedByUserId = request.UserId;
                ShippingSaveVoidReason(context, information.VoidReason, shipment.Id, VoidType.ShipmentHead);
                // The linked ticket is voided only when the request asks for it and the shipment
                // points at one.
                if (voidExistingTicket && shipment.TicketHeadId != null)
                {
                    var ticket = context.TicketHeads.FirstOrDefault(t => t.Id == shipment.TicketHeadId);
                    if (ticket != null)
                    {
                        ticket.TicketStatus = (int)TicketHeaderStatus.Void;
                        ticket.VoidedDate = DateTime.Now;
                        ticket.VoidedByUserId = request.UserId;
                    }
                }
            }
            var items = information.ShipmentItems ?? new List<ShipmentItemInformation>();
            foreach (var itemInformation in items)
            {
                itemInformation.ShipmentHeadId = shipment.Id;
                // An item without a unit of measure takes the head's unit.
                if (itemInformation.UnitOfMeasureId == Guid.Empty) itemInformation.UnitOfMeasureId = shipment.UnitOfMeasureId;
                ShipmentSaveItem(context, itemInformation);
            }
            // Stored items missing from the list are removed only when the list has items. A null
            // or empty list leaves every stored item in place, so a head-only save does not wipe
            // the items.
            if (items.Count > 0)
            {
                var itemIds = items.Select(i => i.Id).ToList();
                // Removal deletes the row; it does not change the item's status.
                foreach (var removed in context.ShipmentItems.Where(i => i.ShipmentHeadId == shipment.Id && !itemIds.Contains(i.Id)).ToList()) context.ShipmentItems.Remove(removed);
            }
            // The old pack list goes back to held, with its packs closed, when it was taken off
            // the shipment or the shipment is now void. Re-saving a live shipment with the same
            // pack list skips this step.
            if (oldPackListId != null && (oldPackListId != shipment.PackListHeadId || status == ShipmentStatus.Void))
                ShipmentSetPackList(context, oldPackListId.Value, PackListStatus.Held, PackStatus.Closed);
            // Example: a shipment saved as open puts its pack list on shipment and its packs on
            // manifest. Saving it as closed, shipped or billed turns both to shipped.
            if (shipment.PackListHeadId != null && status != ShipmentStatus.Void)
            {
                var shipped = status == ShipmentStatus.Closed || status == ShipmentStatus.Shipped || status == ShipmentStatus.Billed;
                ShipmentSetPackList(context, shipment.PackListHeadId.Value, shipped ? PackListStatus.Shipped : PackListStatus.OnShipment, shipped ? PackStatus.Shipped : PackStatus.Manifest);
            }
            return shipment;
        }

        /// <summary>
        /// Sets a pack list to the given status and each non-void pack on it to the given pack
        /// status. A missing or void pack list is left alone, and so are its packs.
        /// </summary>
        private static void ShipmentSetPackList(FenlaRaEntities context, Guid packListId, PackListStatus listStatus, PackStatus packStatus)
        {
            var packList = context.PackListHeads.Find(packListId);
            if (packList == null || packList.PackListStatus == (int)PackListStatus.Void) return;
            packList.PackListStatus = (int)listStatus;
            // The result is discarded on purpose. The query only loads the list's stored items
            // into the context, so the local read below sees them together with items added in
            // this request but not yet saved.
            context.PackListItems.Where(i => i.PackListHeadId == packListId).ToList();
            var packIds = context.PackListItems.Local.Where(i => i.PackListHeadId == packListId).Select(i => i.PackId).ToList();
            // Void packs keep their status.
            foreach (var pack in context.Packs.Where(p => packIds.Contains(p.Id)).ToList())
                if (pack.PackStatus != (int)PackStatus.Void) pack.PackStatus = (int)packStatus;
        }

        /// <summary>
        /// Finds a shipment item by Id or adds one (an empty Id gets a fresh Guid), then copies
        /// every field but Id and creation date. Total and mill net weights are derived only when a
        /// gross or tare weight is non-zero: mill gross 21000 and tare 500 give 20500.
        /// </summary>
        private static ShipmentItem ShipmentSaveItem(FenlaRaEntities context, ShipmentItemInformation information)
        {
            var item = context.ShipmentItems.FirstOrDefault(i => i.Id == information.Id);
            if (item == null)
            {
                item = new ShipmentItem { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now };
                context.ShipmentItems.Add(item);
            }
            ShippingCopy(information, item, "Id", "DateCreated");
            if (item.TotalGrossWeight != 0 || item.TotalTareWeight != 0) item.TotalNetWeight = item.TotalGrossWeight - item.TotalTareWeight;
            if (item.MillGrossWeight != 0 || item.MillTareWeight != 0) item.MillNetWeight = item.MillGrossWeight - item.MillTareWeight;
            return item;
        }
        #endregion
    }
}
