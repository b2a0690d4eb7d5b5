/*
 * Manages inventory items per yard and their ledger of adjustments. Each adjustment row also holds
 * running totals (cumulative loose, pack, net, cost and average cost), which
 * InventoryRegionRecalculate rewrites by walking InventoryRegionOrdered: the item's closed rows in
 * counting order, including rows added to the context and not yet saved. Every path that adds or
 * voids adjustments (manual saves, ticket lines, shipments, transfers, the month roll) collects
 * the touched inventory ids, recalculates each, and then saves unless BypassSave is set, so the
 * new rows and the totals they change are saved together. Manual saves, recalculation and the
 * month roll first refuse when another user holds a lock on an affected item. The read methods
 * build list and status objects from the last row's totals.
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
        #region Inventory
        /// <summary>
        /// Matches items whose code or print description starts with the text, but only
        /// descriptions are returned, without duplicates, alphabetically and at most MaxReturn of
        /// them (20 when MaxReturn is zero or less). A null text is searched as an empty prefix.
        /// </summary>
        public AutoCompleteSuggestionsResponse GetInventoryAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                var max = request.MaxReturn > 0 ? request.MaxReturn : 20;
                var suggestions = context.Inventories.Where(i => i.Code.StartsWith(text) || i.PrintDescription.StartsWith(text))
                    .Select(i => i.PrintDescription).Distinct().OrderBy(d => d).Take(max).ToList();
                return new AutoCompleteSuggestionsResponse
                {
                    AutoCompleteSuggestionsList = suggestions.Select(s => new AutoCompleteSuggestionsInformation { Suggestion = s }).ToList(),
                    Success = true
                };
            });
        }

        public SearchInventoryResponse SearchInventory(SearchInventoryRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.Yards ?? new List<Guid>();
                var text = request.SearchText ?? string.Empty;
                // An empty yard list means every yard, ParentOnly limits the search to parent
                // items, and an empty text skips the text filter; otherwise the text may appear
                // anywhere in the code, print description or menu text. The totals in the result
                // are as of now.
                var items = context.Inventories.Where(i => (yards.Count == 0 || yards.Contains(i.YardId)) && (!request.ParentOnly || i.IsParentItem)
                    && (text.Length == 0 || i.Code.Contains(text) || i.PrintDescription.Contains(text) || i.MenuText.Contains(text))).ToList();
                return new SearchInventoryResponse { InventoryList = InventoryRegionToList(context, items, null), Success = true };
            });
        }

        public GetInventoryComboListsResponse GetInventoryComboLists(GetInventoryComboListsRequest request)
        {
            return Run(request, context =>
            {
                var wanted = request.RequestList ?? new List<UserDefinedType>();
                // An empty RequestList fills every list; otherwise only the listed types are
                // looked up and the others come back as empty lists, not null. Example: a
                // RequestList holding only PackType fills PackTypes and leaves the other four
                // empty.
                Func<UserDefinedType, List<UserDefinedListValueQuickInformation>> values = type =>
                    wanted.Count == 0 || wanted.Contains(type) ? CommodityRegionListValues(context, type) : new List<UserDefinedListValueQuickInformation>();
                var response = new GetInventoryComboListsResponse
                {
                    AdjustmentReasons = values(UserDefinedType.AdjustmentReason),
                    CommodityTypes = values(UserDefinedType.CommodityType),
                    GlAccountTypes = values(UserDefinedType.GeneralLedger),
                    InvenotryReportGroup = values(UserDefinedType.InvenotryReportGroup),
                    PackTypes = values(UserDefinedType.PackType),
                    CommodityUnits = new List<CommodityUnitListInformation>(),
                    YardList = new List<YardListInformation>(),
                    Success = true
                };
                // Units and yards stay empty unless asked for; when asked for, only active units
                // (by code) and enabled yards (by name) are returned.
                if (request.IncludeUnits)
                    response.CommodityUnits = context.UnitsOfMeasures.Where(u => u.IsActive).OrderBy(u => u.Code).ToList()
                        .Select(u => new CommodityUnitListInformation { Id = u.Id, Code = u.Code, Description = u.Description }).ToList();
                if (request.IncludeYards)
                    response.YardList = context.Yards.Where(y => !y.IsDisabled).OrderBy(y => y.Name).ToList().Select(CommodityRegionYard).ToList();
                return response;
            });
        }

        public GetValidYardsForInventoryResponse GetValidYardsForInventory(GetValidYardsForInventoryRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.Yards ?? new List<Guid>();
                // Only requested ids that name an enabled yard come back; unknown and disabled ids
                // are dropped.
                var valid = context.Yards.Where(y => !y.IsDisabled && yards.Contains(y.Id)).ToList();
                return new GetValidYardsForInventoryResponse { ValidYards = valid.Select(y => new YardInventoryListInformation { Id = y.Id, Name = y.Name }).ToList(), Success = true };
            });
        }

        public GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            // The filter arguments are optional: a null or empty yard list means all yards, and
            // each false flag turns its filter off.
            return Run(request, context => new GetInventoryListResponse
            {
                InventoryItems = InventoryRegionToList(context, InventoryRegionQuery(context, request.Yards, request.ActiveOnly, request.ParentsOnly, request.ProcessingOn).ToList(), null),
                Success = true
            });
        }

        public GetInventoryListWithoutAdjustmentsResponse GetInventoryListWithoutAdjustments(GetInventoryListWithoutAdjustmentsRequest request)
        {
            // Same filter as the plain list, but with withTotals false, so no adjustments are
            // loaded and the total fields keep their defaults.
            return Run(request, context => new GetInventoryListWithoutAdjustmentsResponse
            {
                InventoryItems = InventoryRegionToList(context, InventoryRegionQuery(context, request.Yards, request.ActiveOnly, request.ParentsOnly, request.ProcessingOn).ToList(), null, false),
                Success = true
            });
        }

        public GetInventoryListItemResponse GetInventoryListItem(GetInventoryListItemRequest request)
        {
            return Run(request, context =>
            {
                var item = context.Inventories.FirstOrDefault(i => i.Id == request.Id);
                if (item == null) return new GetInventoryListItemResponse { FailureInformation = "Inventory item not found" };
                // The list holds just this one item, so First returns its entry; YardName is taken
                // from that entry's yard lookup.
                var information = InventoryRegionToList(context, new List<Inventory> { item }, null).First();
                return new GetInventoryListItemResponse { InventoryItem = information, YardName = information.Yard, Success = true };
            });
        }

        public GetSuggestedInventoryForAdjustmentResponse GetSuggestedInventoryForAdjustment(GetSuggestedInventoryForAdjustmentRequest request)
        {
            return Run(request, context =>
            {
                var item = context.Inventories.FirstOrDefault(i => i.Id == request.InventoryId);
                if (item == null) return new GetSuggestedInventoryForAdjustmentResponse { FailureInformation = "Inventory item not found" };
                // Suggests every enabled item with processing on in the same yard as the given
                // item, the item itself included, with totals as of LatestDate (or now when it is
                // null).
                var items = context.Inventories.Where(i => i.YardId == item.YardId && !i.IsDisabled && !i.InventoryProcessingDisabled).ToList();
                return new GetSuggestedInventoryForAdjustmentResponse { InventoryItems = InventoryRegionToList(context, items, request.LatestDate), Success = true };
            });
        }

        public GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request)
        {
            return Run(request, context =>
            {
                var item = context.Inventories.FirstOrDefault(i => i.Id == request.Id);
                if (item == null) return new GetInventoryItemResponse { FailureInformation = "Inventory item not found" };
                // YardName falls back to an empty string when the item's yard is not found.
                var information = InventoryRegionToInformation(context, item);
                return new GetInventoryItemResponse
                {
                    InventoryItem = information,
                    YardName = context.Yards.Where(y => y.Id == item.YardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty,
                    Success = true
                };
            });
        }

        public SaveInventoryItemResponse SaveInventoryItem(SaveInventoryItemRequest request)
        {
            return Run(request, context =>
            {
                var information = request.InventoryItem;
                if (information == null) return new SaveInventoryItemResponse { FailureInformation = "No inventory item to save" };
                var code = information.Code ?? string.Empty;
                // Codes are unique within a yard: another item (a different Id) in the same yard
                // with the same code refuses the save. A null code is compared and reported as an
                // empty string.
                if (context.Inventories.Any(i => i.Id != information.Id && i.YardId == information.YardId && i.Code == code))
                    return new SaveInventoryItemResponse { FailureInformation = "The inventory code " + code + " is already used in this yard" };
                var item = context.Inventories.FirstOrDefault(i => i.Id == information.Id);
                if (item == null)
                {
                    // A new empty Id is written back into the request object so the mapping below
                    // carries the same Id onto the entity instead of resetting it.
                    if (information.Id == Guid.Empty) information.Id = Guid.NewGuid();
                    item = new Inventory { Id = information.Id };
                    context.Inventories.Add(item);
                }
                // Any save stamps LastModifiedDate, whether the item is new or existing.
                Mapper.Map(information, item);
                item.LastModifiedDate = DateTime.Now;
                // A null Commodities list leaves the links alone; any list, even an empty one,
                // becomes the item's set of links. Links not in it are removed and new ones are
                // added at 100 percent commodity and cost, while links already present keep their
                // percentages.
                if (information.Commodities != null)
                {
                    var links = context.InventoryCommodityXLinks.Where(x => x.InventoryId == item.Id).ToList();
                    var ids = information.Commodities.Select(c => c.Id).ToList();
                    context.InventoryCommodityXLinks.RemoveRange(links.Where(l => !ids.Contains(l.CommodityId)));
                    foreach (var id in ids.Where(id => links.All(l => l.CommodityId != id)))
                        context.InventoryCommodityXLinks.Add(new InventoryCommodityXLink { Id = Guid.NewGuid(), InventoryId = item.Id, CommodityId = id, CommodityPercentage = 100, CostPercentage = 100 });
                }
                // When the item has a parent and no link to that parent exists yet, all of the
                // item's multi-yard links are replaced by a single one to the new parent. An empty
                // ParentId leaves the existing links as they are.
                if (item.ParentId != Guid.Empty && !context.MultiYardParentInventoryXLinks.Any(x => x.InventoryId == item.Id && x.ParentId == item.ParentId))
                {
                    context.MultiYardParentInventoryXLinks.RemoveRange(context.MultiYardParentInventoryXLinks.Where(x => x.InventoryId == item.Id).ToList());
                    context.MultiYardParentInventoryXLinks.Add(new MultiYardParentInventoryXLink { Id = Guid.NewGuid(), ParentId = item.ParentId, InventoryId = item.Id, YardId = item.YardId, IsParentItem = item.IsParentItem });
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveInventoryItemResponse { Success = true };
            });
        }

        public GetInventoryAdjustmentResponse GetInventoryAdjustment(GetInventoryAdjustmentRequest request)
        {
            return Run(request, context =>
            {
                // The list is copied so the single AdjustmentId can be added without changing the
                // request.
                var ids = (request.Adjustments ?? new List<Guid>()).ToList();
                if (request.AdjustmentId != Guid.Empty) ids.Add(request.AdjustmentId);
                var adjustments = context.InventoryAdjustments.Where(a => ids.Contains(a.Id)).ToList();
                // For a movement, the rows named by each loaded row's From and To adjustment ids
                // are fetched too, unless they were already asked for, so both halves of the
                // movement come back.
                if (request.AdjustmentType == (int)AdjustmentType.Movement)
                {
                    var paired = adjustments.SelectMany(a => new[] { a.FromInventoryAdjustmentId, a.ToInventoryAdjustmentId }).Where(id => id.HasValue).Select(id => id.Value).Where(id => !ids.Contains(id)).ToList();
                    adjustments.AddRange(context.InventoryAdjustments.Where(a => paired.Contains(a.Id)).ToList());
                }
                // the asked-for adjustment first: the caller reads a movement from it and its pair after it
                adjustments = adjustments.OrderBy(a => a.Id == request.AdjustmentId ? 0 : 1).ToList();
                // The returned list follows the order set just above; the other rows keep the
                // order they were loaded in.
                return new GetInventoryAdjustmentResponse { InventoryAdjustments = InventoryRegionAdjustments(context, adjustments), Success = true };
            });
        }

        public GetInventoryAdjustmentsResponse GetInventoryAdjustments(GetInventoryAdjustmentsRequest request)
        {
            return Run(request, context =>
            {
                // Returns rows of one item and one adjustment type dated on or after
                // BeginningDate, in date order and then entry order.
                var adjustments = context.InventoryAdjustments.Where(a => a.InventoryId == request.InventoryId && a.AdjustmentType == request.AdjustmentType && a.DateOfAdjustment >= request.BeginningDate)
                    .OrderBy(a => a.DateOfAdjustment).ThenBy(a => a.EntryDate).ToList();
                var movement = (int)AdjustmentType.Movement;
                // MovementsExist looks at closed movements of the item from BeginningDate on,
                // whatever AdjustmentType was asked for.
                return new GetInventoryAdjustmentsResponse
                {
                    InventoryAdjustments = InventoryRegionAdjustments(context, adjustments),
                    MovementsExist = context.InventoryAdjustments.Any(a => a.InventoryId == request.InventoryId && a.AdjustmentType == movement && a.DateOfAdjustment >= request.BeginningDate && a.AdjustmentStatus == (int)AdjustmentStatus.Closed),
                    Success = true
                };
            });
        }

        public GetInventoryAdjustmentListResponse GetInventoryAdjustmentList(GetInventoryAdjustmentListRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.YardList ?? new List<Guid>();
                var voidStatus = (int)AdjustmentStatus.Void;
                // Void rows are left out unless IncludeVoids is set, and the yard filter goes
                // through the row's inventory item; an empty yard list means all yards.
                var query = context.InventoryAdjustments.Where(a => a.DateOfAdjustment >= request.BeginningDate && (request.IncludeVoids || a.AdjustmentStatus != voidStatus)
                    && (yards.Count == 0 || yards.Contains(a.Inventory.YardId)));
                // The type and item filters are optional; a null or empty InventoryId does not
                // filter by item.
                if (request.AdjustmentType.HasValue) query = query.Where(a => a.AdjustmentType == request.AdjustmentType.Value);
                if (request.InventoryId.HasValue && request.InventoryId.Value != Guid.Empty) query = query.Where(a => a.InventoryId == request.InventoryId.Value);
                // Newest first: by date, then by entry time.
                var adjustments = query.OrderByDescending(a => a.DateOfAdjustment).ThenByDescending(a => a.EntryDate).ToList();
                // All item names and user names are loaded into dictionaries once so each row's
                // lookups don't query the database.
                var names = context.Inventories.ToList().ToDictionary(i => i.Id, i => i.PrintDescription);
                var users = context.Users.ToList().ToDictionary(u => u.Id, u => u.UserName);
                var byId = adjustments.ToDictionary(a => a.Id);
                var list = adjustments.Select(a =>
                {
                    var information = new InventoryAdjustmentListInformation();
                    CommodityRegionCopyValues(a, information);
                    information.InventoryName = CommodityRegionLookup(names, a.InventoryId);
                    information.UserName = CommodityRegionLookup(users, a.UserId);
                    // Names the item on the other side of a movement. The linked adjustment's item
                    // wins: it is taken from the rows already loaded, or else fetched with one
                    // query per row; when there is no linked adjustment or it is not found, the
                    // stored inventory id is used. Example: a partner row outside the date range
                    // costs one extra query.
                    Func<Guid?, Guid?, string> other = (adjustmentId, inventoryId) =>
                    {
                        if (adjustmentId.HasValue && byId.ContainsKey(adjustmentId.Value)) inventoryId = byId[adjustmentId.Value].InventoryId;
                        else if (adjustmentId.HasValue) inventoryId = context.InventoryAdjustments.Where(o => o.Id == adjustmentId.Value).Select(o => (Guid?)o.InventoryId).FirstOrDefault() ?? inventoryId;
                        return CommodityRegionLookup(names, inventoryId);
                    };
                    information.AssociatedFromInventory = other(a.FromInventoryAdjustmentId, a.FromInventoryId);
                    information.AssociatedToInventory = other(a.ToInventoryAdjustmentId, a.ToInventoryId);
                    return information;
                }).ToList();
                return new GetInventoryAdjustmentListResponse { InventoryAdjustments = list, Success = true };
            });
        }

        public GetGroupInventoryAdjustmentsResponse GetGroupInventoryAdjustments(GetGroupInventoryAdjustmentsRequest request)
        {
            return Run(request, context =>
            {
                var adjustments = context.InventoryAdjustments.Where(a => a.InventoryTransactionId == request.InventoryTransactionId).OrderBy(a => a.EntryDate).ToList();
                return new GetGroupInventoryAdjustmentsResponse { InventoryAdjustments = InventoryRegionAdjustments(context, adjustments), Success = true };
            });
        }

        public GetInventoryItemAdjustedDateInfoResponse GetInventoryItemAdjustedDateInfo(GetInventoryItemAdjustedDateInfoRequest request)
        {
            return Run(request, context =>
            {
                var last = InventoryRegionLastAdjustment(context, request.InventoryId, request.DateOfAdjustment);
                var response = new GetInventoryItemAdjustedDateInfoResponse { Success = true };
                if (last != null)
                {
                    response.AverageCost = last.AverageCost;
                    response.CumulativeLoose = last.CumulativeLoose;
                    response.CumulativeNet = last.CumulativeNet;
                    response.CumulativePack = last.CumulativePack;
                    response.TotalCost = last.CumulativeCost;
                }
                return response;
            });
        }

        public SaveInventoryAdjustmentsResponse SaveInventoryAdjustments(SaveInventoryAdjustmentsRequest request)
        {
            return Run(request, context =>
            {
                // A null list is treated as empty and refused.
                var informations = request.InventoryAdjustments ?? new List<InventoryAdjustmentInformation>();
                if (informations.Count == 0) return new SaveInventoryAdjustmentsResponse { FailureInformation = "No adjustments to save" };
                // The acting user is the request's UserId, or CurrentUserId when that is empty.
                var userId = InventoryRegionUser(request);
                var ids = informations.Select(i => i.Id).ToList();
                var existing = context.InventoryAdjustments.Where(a => ids.Contains(a.Id)).ToList();
                // The affected items are both the items the stored rows belonged to and the items
                // the incoming rows name, so a row moved from item X to item Y makes both X and Y
                // be recalculated. Empty ids are dropped.
                var inventoryIds = informations.Select(i => existing.Where(e => e.Id == i.Id).Select(e => e.InventoryId).FirstOrDefault())
                    .Concat(informations.Select(i => i.InventoryId)).Where(id => id != Guid.Empty).Distinct().ToList();

                // The lock check comes before any change, so a refusal leaves the context
                // untouched.
                var locked = InventoryRegionForeignLock(context, inventoryIds, userId);
                if (locked != null)
                    return new SaveInventoryAdjustmentsResponse { InventoryAdjustmentLockInfo = locked, FailureInformation = "Inventory item " + locked.InventoryName + " is locked for inventory calculations" };
                // Each incoming row that names an unknown item adds one message, joined with '#'.
                // Example: two such rows give "Inventory item not found#Inventory item not found".
                var errors = informations.Where(i => i.InventoryId != Guid.Empty && !context.Inventories.Any(inv => inv.Id == i.InventoryId)).Select(i => "Inventory item not found").ToList();
                if (errors.Any()) return new SaveInventoryAdjustmentsResponse { FailureInformation = string.Join("#", errors) };

                // A positive TransactionNumber from the request is used; otherwise the next free
                // number is taken.
                var transactionNumber = request.TransactionNumber > 0 ? request.TransactionNumber : InventoryRegionNextTransactionNumber(context);
                // Edited rows keep the transaction id of the first stored row so they stay in its
                // group; when none of the rows is stored yet, a new id is made.
                var transactionId = existing.Select(e => e.InventoryTransactionId).FirstOrDefault();
                if (transactionId == Guid.Empty) transactionId = Guid.NewGuid();
                foreach (var information in informations)
                {
                    var adjustment = existing.FirstOrDefault(e => e.Id == information.Id);
                    // Voiding a stored row only sets its status and void date; the other incoming
                    // values for it are ignored.
                    if (adjustment != null && information.AdjustmentStatus == (int)AdjustmentStatus.Void)
                    {
                        adjustment.AdjustmentStatus = (int)AdjustmentStatus.Void;
                        adjustment.VoidDate = DateTime.Now;
                        continue;
                    }
                    // Only new rows get the transaction id and number; stored rows keep theirs. An
                    // incoming void for a row that is not stored yet is added through the fill
                    // below with its Void status.
                    if (adjustment == null)
                    {
                        adjustment = new InventoryAdjustment { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, EntryDate = DateTime.Now, InventoryTransactionId = transactionId, TransactionNumber = transactionNumber };
                        context.InventoryAdjustments.Add(adjustment);
                    }
                    // The fill overwrites every business field from the request, including the net
                    // weight, which is derived from loose plus pack.
                    InventoryRegionFill(adjustment, information, userId);
                }
                // a movement saves its two rows with their links given by the client's ids
                foreach (var adjustment in context.InventoryAdjustments.Local.Where(a => a.InventoryTransactionId == transactionId && a.AdjustmentType == (int)AdjustmentType.Movement).ToList())
                {
                    // Only a missing item id is filled in, from the partner row tracked in the
                    // context; Local includes the rows added above, so both halves of a new
                    // movement find each other before any save.
                    if (adjustment.ToInventoryAdjustmentId.HasValue && adjustment.ToInventoryId == null)
                        adjustment.ToInventoryId = context.InventoryAdjustments.Local.Where(o => o.Id == adjustment.ToInventoryAdjustmentId.Value).Select(o => (Guid?)o.InventoryId).FirstOrDefault();
                    if (adjustment.FromInventoryAdjustmentId.HasValue && adjustment.FromInventoryId == null)
                        adjustment.FromInventoryId = context.InventoryAdjustments.Local.Where(o => o.Id == adjustment.FromInventoryAdjustmentId.Value).Select(o => (Guid?)o.InventoryId).FirstOrDefault();
                }

                // Totals are rewritten before the save, so the new rows and the totals they change
                // are saved together.
                foreach (var inventoryId in inventoryIds) InventoryRegionRecalculate(context, inventoryId);
                if (!request.BypassSave) context.SaveChanges();
                // The number used goes back into the request object, not into the response.
                request.TransactionNumber = transactionNumber;
                return new SaveInventoryAdjustmentsResponse { Success = true };
            });
        }

        public RecalculateStaticInventoryResponse RecalculateStaticInventory(RecalculateStaticInventoryRequest request)
        {
            return Run(request, context =>
            {
                // The request's list is copied and the single InventoryId added; when both are
                // empty and a yard is given, every item of that yard is used, disabled ones
                // included.
                var ids = (request.InventoryIds ?? new List<Guid>()).ToList();
                if (request.InventoryId != Guid.Empty) ids.Add(request.InventoryId);
                if (ids.Count == 0 && request.YardId != Guid.Empty) ids = context.Inventories.Where(i => i.YardId == request.YardId).Select(i => i.Id).ToList();
                var userId = InventoryRegionUser(request);
                var locked = InventoryRegionForeignLock(context, ids, userId);
                // The lock details are returned only when ReturnLock is set; the failure text is
                // the same either way.
                if (locked != null)
                    return new RecalculateStaticInventoryResponse { InventoryLockInformation = request.ReturnLock ? locked : null, FailureInformation = "Inventory item " + locked.InventoryName + " is locked for inventory calculations" };
                // Distinct avoids recalculating an item that is both in the list and given as
                // InventoryId.
                foreach (var id in ids.Distinct()) InventoryRegionRecalculate(context, id);
                if (!request.BypassSave) context.SaveChanges();
                return new RecalculateStaticInventoryResponse { Success = true };
            });
        }

        public CanDeleteInventoryCommodityResponse CanDeleteInventoryCommodity(CanDeleteInventoryCommodityRequest request)
        {
            // An item can be deleted only when it has no closed adjustments other than month
            // beginnings and no packs.
            return Run(request, context => new CanDeleteInventoryCommodityResponse { CanDelete = InventoryRegionCanDelete(context, request.InventoryId), Success = true });
        }

        public DeleteInventoryCommodityResponse DeleteInventoryCommodity(DeleteInventoryCommodityRequest request)
        {
            return Run(request, context =>
            {
                var item = context.Inventories.FirstOrDefault(i => i.Id == request.InventoryId);
                if (item == null) return new DeleteInventoryCommodityResponse { FailureInformation = "Inventory item not found" };
                if (!InventoryRegionCanDelete(context, item.Id)) return new DeleteInventoryCommodityResponse { FailureInformation = "The inventory item is in use and cannot be deleted" };
                // Commodity links, multi-yard links and every adjustment of the item (voided rows
                // and month beginnings too) are removed before the item, all in one save.
                context.InventoryCommodityXLinks.RemoveRange(context.InventoryCommodityXLinks.Where(x => x.InventoryId == item.Id).ToList());
                context.MultiYardParentInventoryXLinks.RemoveRange(context.MultiYardParentInventoryXLinks.Where(x => x.InventoryId == item.Id).ToList());
                context.InventoryAdjustments.RemoveRange(context.InventoryAdjustments.Where(a => a.InventoryId == item.Id).ToList());
                context.Inventories.Remove(item);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteInventoryCommodityResponse { Success = true };
            });
        }

        public DeleteAllInventoryChildCommoditiesResponse DeleteAllInventoryChildCommodities(DeleteAllInventoryChildCommoditiesRequest request)
        {
            return Run(request, context =>
            {
                // Only the commodity links are removed; the item and its adjustments stay.
                context.InventoryCommodityXLinks.RemoveRange(context.InventoryCommodityXLinks.Where(x => x.InventoryId == request.InventoryId).ToList());
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteAllInventoryChildCommoditiesResponse { Success = true };
            });
        }

        public LoadChildCommoditiesResponse LoadChildCommodities(LoadChildCommoditiesRequest request)
        {
            return Run(request, context =>
            {
                // The commodities are reached through the link's navigation property inside the
                // query, so a single query returns them.
                var commodities = context.InventoryCommodityXLinks.Where(x => x.InventoryId == request.InventoryId).Select(x => x.Commodity).ToList();
                return new LoadChildCommoditiesResponse { Commodities = commodities.Select(c => c.Id).ToList(), CommodityList = CommodityRegionToList(context, commodities), Success = true };
            });
        }

        public SaveInventoryAdjustmentFromLineItemResponse SaveInventoryAdjustmentFromLineItem(SaveInventoryAdjustmentFromLineItemRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TicketItemIds ?? new List<Guid>();
                var userId = InventoryRegionUser(request);
                var touched = new List<Guid>();
                // Each ticket item's old adjustments are voided first when VoidExisting is set,
                // and those items count as touched even if nothing new is posted for them.
                foreach (var item in context.TicketItems.Where(t => ids.Contains(t.Id)).ToList())
                {
                    touched.AddRange(InventoryRegionVoidFor(context, a => a.TicketItemId == item.Id, request.VoidExisting));
                    // A voided ticket line posts nothing new; with VoidExisting its earlier
                    // postings are already voided above, which takes its effect out of the totals.
                    if (item.TicketItemStatus == (int)TicketItemStatus.Void) continue;
                    // Without VoidExisting a line that already has a closed adjustment is skipped,
                    // so calling twice does not post it twice.
                    if (!request.VoidExisting && context.InventoryAdjustments.Any(a => a.TicketItemId == item.Id && a.AdjustmentStatus == (int)AdjustmentStatus.Closed)) continue;
                    // The posting date is the ticket's close date, or the line's creation date
                    // while the ticket is open.
                    var date = item.TicketHead.DateClosed ?? item.DateCreated;
                    var transactionId = Guid.NewGuid();
                    // The next number also looks at unsaved rows, so lines in one call get
                    // consecutive numbers. Example: saved maximum 41; the first line gets 42, its
                    // rows join Local, and the next line gets 43.
                    var number = InventoryRegionNextTransactionNumber(context);
                    // One adjustment is made for every inventory item linked to the line's
                    // commodity.
                    foreach (var link in context.InventoryCommodityXLinks.Where(x => x.CommodityId == item.CommodityId).ToList())
                    {
                        // Weight and cost are split by the link's percentages. Example: net 1000
                        // at 60 percent gives 600 loose and net weight; extended amount 250 at 100
                        // percent cost gives 250.
                        var weight = item.NetWeight * link.CommodityPercentage / 100m;
                        var adjustment = InventoryRegionNew(context, link.InventoryId, AdjustmentType.TicketTransaction, weight, item.ExtendedAmount * link.CostPercentage / 100m, item.UnitOfMeasure, date, userId, transactionId, number);
                        adjustment.TicketItemId = item.Id;
                        adjustment.AdjustmentDescription = item.PrintDescription;
                        touched.Add(link.InventoryId);
                    }
                }
                foreach (var id in touched.Distinct()) InventoryRegionRecalculate(context, id);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveInventoryAdjustmentFromLineItemResponse { Success = true };
            });
        }

        public SaveInventoryAdjustmentFromShippingItemResponse SaveInventoryAdjustmentFromShippingItem(SaveInventoryAdjustmentFromShippingItemRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.ShippingItemIds ?? new List<Guid>();
                var userId = InventoryRegionUser(request);
                var touched = new List<Guid>();
                InventoryAdjustment last = null;
                // Shipments take weight out at zero cost; the recalculation then prices them at
                // the running average, because their net is negative and they are not a manual
                // override. Example: average 0.5 and 200 shipped give a cost of -100.
                foreach (var item in context.ShipmentItems.Where(s => ids.Contains(s.Id)).ToList())
                {
                    touched.AddRange(InventoryRegionVoidFor(context, a => a.ShipmentItemId == item.Id, request.VoidExisting));
                    if (!request.VoidExisting && context.InventoryAdjustments.Any(a => a.ShipmentItemId == item.Id && a.AdjustmentStatus == (int)AdjustmentStatus.Closed)) continue;
                    // The inventory item is taken from the shipment's contract item.
                    var inventoryId = item.ContractItem.InventoryId;
                    last = InventoryRegionNew(context, inventoryId, AdjustmentType.Shipment, -item.TotalNetWeight, 0m, item.UnitOfMeasure, item.DateCreated, userId, Guid.NewGuid(), InventoryRegionNextTransactionNumber(context));
                    last.ShipmentItemId = item.Id;
                    last.AdjustmentDescription = item.Description;
                    last.AmountShipped = item.TotalNetWeight;
                    last.IsFullyShipped = true;
                    touched.Add(inventoryId);
                }
                foreach (var id in touched.Distinct()) InventoryRegionRecalculate(context, id);
                if (!request.BypassSave) context.SaveChanges();
                // Only the last adjustment created is returned, or null when none was made.
                return new SaveInventoryAdjustmentFromShippingItemResponse { InventoryAdjustment = last == null ? null : InventoryRegionAdjustments(context, new List<InventoryAdjustment> { last }).First(), Success = true };
            });
        }

        public SaveInventoryAdjustmentFromTransferItemResponse SaveInventoryAdjustmentFromTransferItem(SaveInventoryAdjustmentFromTransferItemRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TransferItemIds ?? new List<Guid>();
                var userId = InventoryRegionUser(request);
                var touched = new List<Guid>();
                foreach (var item in context.TransferSentItems.Where(t => ids.Contains(t.Id)).ToList())
                {
                    touched.AddRange(InventoryRegionVoidFor(context, a => a.TransferSentItemId == item.Id, request.VoidExisting));
                    if (!request.VoidExisting && context.InventoryAdjustments.Any(a => a.TransferSentItemId == item.Id && a.AdjustmentStatus == (int)AdjustmentStatus.Closed)) continue;
                    var date = item.TransferSentHead.DateShipped ?? item.DateCreated;
                    // A transfer takes out both its weight and its cost.
                    var adjustment = InventoryRegionNew(context, item.InventoryId, AdjustmentType.Transfer, -item.NetWeight, -item.Cost, item.UnitOfMeasure, date, userId, Guid.NewGuid(), InventoryRegionNextTransactionNumber(context));
                    adjustment.TransferSentItemId = item.Id;
                    adjustment.AdjustmentDescription = item.Description;
                    // A non-zero transfer cost is kept by the recalculation; a zero cost is
                    // replaced by the running average like any other removal.
                    adjustment.IsManualCostOverride = item.Cost != 0;
                    touched.Add(item.InventoryId);
                }
                foreach (var id in touched.Distinct()) InventoryRegionRecalculate(context, id);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveInventoryAdjustmentFromTransferItemResponse { Success = true };
            });
        }

        public GetInventoryNegativesResponse GetInventoryNegatives(GetInventoryNegativesRequest request)
        {
            return Run(request, context =>
            {
                // EndDate counts as a whole day (the next midnight, exclusive); without it the
                // range is open.
                var end = request.EndDate.HasValue ? request.EndDate.Value.Date.AddDays(1) : DateTime.MaxValue;
                var list = new List<InventoryNegativesListInformation>();
                // Only items of the yard with processing on are checked, in description order.
                foreach (var item in context.Inventories.Where(i => i.YardId == request.YardId && !i.InventoryProcessingDisabled).OrderBy(i => i.PrintDescription).ToList())
                {
                    var rows = InventoryRegionOrdered(context, item.Id).Where(a => a.DateOfAdjustment >= request.BeginningDate && a.DateOfAdjustment < end).ToList();
                    var negativeLoose = rows.Where(a => a.CumulativeLoose < 0).ToList();
                    var negativeCost = rows.Where(a => a.CumulativeCost < 0).ToList();
                    // Items that never go below zero on loose weight or on cost within the range
                    // are left out.
                    if (!negativeLoose.Any() && !negativeCost.Any()) continue;
                    // Rows are never empty here, because a negative row was found; the current
                    // values are those of the last row in the range.
                    var current = rows.Last();
                    var information = new InventoryNegativesListInformation
                    {
                        Code = item.Code, PrintDescription = item.PrintDescription, InventoryId = item.Id,
                        CurrentCumulativeLoose = current.CumulativeLoose, CurrentCumulativeCost = current.CumulativeCost, CurrentUnitOfMeasure = current.UnitOfMeasure
                    };
                    if (negativeLoose.Any())
                    {
                        // The initial negative is the first in counting order; the lowest is the
                        // most negative one, and of equal values the earliest in counting order.
                        var initial = negativeLoose.First();
                        var lowest = negativeLoose.OrderBy(a => a.CumulativeLoose).First();
                        information.InitialLooseAdjustmentId = initial.Id; information.InitialLooseDateOfAdjustment = initial.DateOfAdjustment; information.InitialCumulativeLoose = initial.CumulativeLoose; information.InitialLooseUnitOfMeasure = initial.UnitOfMeasure;
                        information.LowestLooseAdjustmentId = lowest.Id; information.LowestLooseDateOfAdjustment = lowest.DateOfAdjustment; information.LowestCumulativeLoose = lowest.CumulativeLoose; information.LowestLooseUnitOfMeasure = lowest.UnitOfMeasure;
                    }
                    if (negativeCost.Any())
                    {
                        var initial = negativeCost.First();
                        var lowest = negativeCost.OrderBy(a => a.CumulativeCost).First();
                        // Cost figures report the row's CostUnitOfMeasure, loose figures its
                        // UnitOfMeasure.
                        information.InitialCostAdjustmentId = initial.Id; information.InitialCostDateOfAdjustment = initial.DateOfAdjustment; information.InitialCumulativeCost = initial.CumulativeCost; information.InitialCostUnitOfMeasure = initial.CostUnitOfMeasure;
                        information.LowestCostAdjustmentId = lowest.Id; information.LowestCostDateOfAdjustment = lowest.DateOfAdjustment; information.LowestCumulativeCost = lowest.CumulativeCost; information.LowestCostUnitOfMeasure = lowest.CostUnitOfMeasure;
                    }
                    list.Add(information);
                }
                return new GetInventoryNegativesResponse { InventoryNegativesList = list, Success = true };
            });
        }

        public GetInventoryAdjustmentStatusResponse GetInventoryAdjustmentStatus(GetInventoryAdjustmentStatusRequest request)
        {
            return Run(request, context =>
            {
                var item = context.Inventories.FirstOrDefault(i => i.Id == request.InventoryId);
                if (item == null) return new GetInventoryAdjustmentStatusResponse { FailureInformation = "Inventory item not found" };
                var rows = InventoryRegionOrdered(context, item.Id).Where(a => a.DateOfAdjustment >= request.BeginningDate).ToList();
                // The totals come from the item's last row overall; LastAdjustmentDate is then
                // replaced by the last row on or after BeginningDate, when there is one.
                return new GetInventoryAdjustmentStatusResponse { InventoryItem = InventoryRegionStatus(item, InventoryRegionLastAdjustment(context, item.Id, null), rows.Count > 0 ? rows.Last() : null), Success = true };
            });
        }

        public SaveRollInventoryMonthResponse SaveRollInventoryMonth(SaveRollInventoryMonthRequest request)
        {
            return Run(request, context =>
            {
                // the month after the one being rolled (the caller's end date is that month's last day, or the next day's midnight)
                var newMonth = new DateTime(request.BeginningDate.Year, request.BeginningDate.Month, 1).AddMonths(1);
                var beginning = (int)AdjustmentType.BeginningMonth;
                var userId = InventoryRegionUser(request);
                // Covers the yard's items with processing on; disabled items are included.
                var items = context.Inventories.Where(i => i.YardId == request.YardId && !i.InventoryProcessingDisabled).ToList();
                var itemIds = items.Select(i => i.Id).ToList();
                // Refuses when any of these items already has a closed beginning row on the new
                // month's first day, so a month can only be rolled once.
                if (context.InventoryAdjustments.Any(a => itemIds.Contains(a.InventoryId) && a.AdjustmentType == beginning && a.DateOfAdjustment == newMonth && a.AdjustmentStatus == (int)AdjustmentStatus.Closed))
                    return new SaveRollInventoryMonthResponse { FailureInformation = "The inventory has already been rolled to " + newMonth.ToString("MM/yyyy") };
                var locked = InventoryRegionForeignLock(context, itemIds, userId);
                if (locked != null) return new SaveRollInventoryMonthResponse { FailureInformation = "Inventory item " + locked.InventoryName + " is locked for inventory calculations" };
                var transactionId = Guid.NewGuid();
                var number = InventoryRegionNextTransactionNumber(context);
                foreach (var item in items)
                {
                    // Recalculating first makes the last row's totals current before they are
                    // copied.
                    InventoryRegionRecalculate(context, item.Id);
                    // Rows on or after the new month are ignored, so the opening balance is the
                    // state just before it.
                    var last = InventoryRegionOrdered(context, item.Id).LastOrDefault(a => a.DateOfAdjustment < newMonth);
                    // An item with no earlier rows opens with zeros in its default unit.
                    var adjustment = InventoryRegionNew(context, item.Id, AdjustmentType.BeginningMonth, 0m, 0m, last != null ? last.UnitOfMeasure : item.DefaultUom, newMonth, userId, transactionId, number);
                    // InventoryRegionNew set the weights and cost to zero; the cumulative totals
                    // are copied in here, and net is taken as it stood rather than as loose plus
                    // pack.
                    adjustment.LooseWeight = last != null ? last.CumulativeLoose : 0m;
                    adjustment.PackWeight = last != null ? last.CumulativePack : 0m;
                    adjustment.NetWeight = last != null ? last.CumulativeNet : 0m;
                    adjustment.Cost = last != null ? last.CumulativeCost : 0m;
                    adjustment.AdjustmentDescription = "Beginning of month " + newMonth.ToString("MM/yyyy");
                    // The second recalculation makes the new month's rows restart from the
                    // beginning row, which counts first among rows of its date.
                    InventoryRegionRecalculate(context, item.Id);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveRollInventoryMonthResponse { Success = true };
            });
        }

        public GetInventoryStatusResponse GetInventoryStatus(GetInventoryStatusRequest request)
        {
            return Run(request, context =>
            {
                var item = context.Inventories.FirstOrDefault(i => i.Id == request.InventoryId);
                if (item == null) return new GetInventoryStatusResponse { FailureInformation = "Inventory item not found" };
                var rows = InventoryRegionOrdered(context, item.Id);
                // The opening status is the last row before the month, or the month's own
                // beginning row, which sorts first on its date.
                var before = rows.LastOrDefault(a => a.DateOfAdjustment < request.BeginningDate || (a.AdjustmentType == (int)AdjustmentType.BeginningMonth && a.DateOfAdjustment == request.BeginningDate));
                // The month's rows run from BeginningDate for one calendar month, without the
                // beginning row, so its opening balance is not counted as movement.
                var month = rows.Where(a => a.DateOfAdjustment >= request.BeginningDate && a.DateOfAdjustment < request.BeginningDate.AddMonths(1) && a.AdjustmentType != (int)AdjustmentType.BeginningMonth).ToList();
                // Adds the rows' own values, not their running totals, for the given types;
                // LastAdjustmentDate becomes the date of the last matched row in counting order.
                Func<AdjustmentType[], InventoryStatusInformation> sum = types =>
                {
                    var status = InventoryRegionStatus(item, null, null);
                    foreach (var a in month.Where(m => types.Contains((AdjustmentType)m.AdjustmentType)))
                    {
                        status.CurrentCumulativeLoose += a.LooseWeight;
                        status.CurrentCumulativePack += a.PackWeight;
                        status.CurrentCumulativeNet += a.NetWeight;
                        status.CurrentCumulativeCost += a.Cost;
                        status.LastAdjustmentDate = a.DateOfAdjustment;
                    }
                    return status;
                };
                // The current unit is the last row's unit, or the item's default unit when it has
                // no rows.
                var unit = rows.Select(a => a.UnitOfMeasure).LastOrDefault() ?? item.DefaultUom;
                // sold and not yet shipped: what the open contracts of the item still order
                var voidShipment = (int)ShipmentItemStatus.Void;
                // Open contracts are those not voided and not finished; shipped weight adds up
                // non-void shipment items, and the nullable sum turns "no shipments" into zero.
                var open = context.ContractItems.Where(c => c.InventoryId == item.Id && c.ContractHead.VoidDate == null && !c.ContractHead.IsFinished)
                    .Select(c => new { c.OrderWeight, c.UnitOfMeasure, Shipped = c.ShipmentItems.Where(s => s.ShipmentItemStatus != voidShipment).Sum(s => (decimal?)s.TotalNetWeight) ?? 0m }).ToList();
                var contracts = InventoryRegionStatus(item, null, null);
                // Over-shipped contracts count as zero. Example: ordered 1000 and shipped 1200 add
                // 0, not -200. Units are not converted, and the first contract's unit is reported.
                contracts.CurrentCumulativeNet = open.Sum(c => Math.Max(0m, c.OrderWeight - c.Shipped));
                contracts.UnitOfMeasure = open.Select(c => c.UnitOfMeasure).FirstOrDefault() ?? unit;
                return new GetInventoryStatusResponse
                {
                    BeginningOfMonthStatus = InventoryRegionStatus(item, before, null),
                    InventoryMonthAdjustmentStatus = sum(new[] { AdjustmentType.Adjustment, AdjustmentType.Correction, AdjustmentType.Movement }),
                    InventoryMonthContractStatus = contracts,
                    InventoryMonthPackStatus = sum(new[] { AdjustmentType.Pack }),
                    InventoryMonthPurchaseStatus = sum(new[] { AdjustmentType.TicketTransaction }),
                    InventoryMonthShipmentStatus = sum(new[] { AdjustmentType.Shipment }),
                    InventoryMonthTransferStatus = sum(new[] { AdjustmentType.Transfer }),
                    CurrentUnitOfMeasure = unit,
                    InventoryUnitOfMeasure = item.DefaultUom,
                    Success = true
                };
            });
        }

        public SaveInventoryDisplayResponse SaveInventoryDisplay(SaveInventoryDisplayRequest request)
        {
            return Run(request, context =>
            {
                foreach (var display in request.Inventory ?? new List<InventoryDisplayInformation>())
                {
                    // Unknown ids are skipped silently; only the display fields and
                    // LastModifiedDate change.
                    var item = context.Inventories.FirstOrDefault(i => i.Id == display.Id);
                    if (item == null) continue;
                    item.ForegroundColor = display.ForegroundColor;
                    item.BackgroundColor = display.BackgroundColor;
                    item.TextSize = display.TextSize;
                    item.MenuText = display.MenuText;
                    item.LastModifiedDate = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveInventoryDisplayResponse { Success = true };
            });
        }

        private static IQueryable<Inventory> InventoryRegionQuery(FenlaRaEntities context, List<Guid> yardList, bool activeOnly, bool parentsOnly, bool processingOn)
        {
            var yards = yardList ?? new List<Guid>();
            // Each flag only filters when true, and an empty yard list means every yard.
            return context.Inventories.Where(i => (yards.Count == 0 || yards.Contains(i.YardId)) && (!activeOnly || !i.IsDisabled) && (!parentsOnly || i.IsParentItem) && (!processingOn || !i.InventoryProcessingDisabled));
        }

        /// <summary>
        /// Adjustments are attributed to UserId when the request sets it, and otherwise to the
        /// caller.
        /// </summary>
        private static Guid InventoryRegionUser(BaseRequest request)
        {
            return request.UserId != Guid.Empty ? request.UserId : request.CurrentUserId;
        }

        /// <summary>
        /// The closed (not voided) adjustments of one inventory item in the order they count: by date, a month's beginning first, then as entered.
        /// Rows added to the context and not yet saved count too.
        /// </summary>
        private static List<InventoryAdjustment> InventoryRegionOrdered(FenlaRaEntities context, Guid inventoryId)
        {
            // Load brings all the item's rows, of every status, into the context; filtering Local
            // then sees saved rows together with unsaved ones and with in-memory changes such as a
            // void that is not saved yet.
            System.Data.Entity.QueryableExtensions.Load(context.InventoryAdjustments.Where(a => a.InventoryId == inventoryId));
            // Rows of the same date are ordered with the month's beginning first, then by entry
            // time, then by transaction number.
            return context.InventoryAdjustments.Local.Where(a => a.InventoryId == inventoryId && a.AdjustmentStatus == (int)AdjustmentStatus.Closed)
                .OrderBy(a => a.DateOfAdjustment).ThenBy(a => a.AdjustmentType == (int)AdjustmentType.BeginningMonth ? 0 : 1).ThenBy(a => a.EntryDate).ThenBy(a => a.TransactionNumber).ToList();
        }

        private static InventoryAdjustment InventoryRegionLastAdjustment(FenlaRaEntities context, Guid inventoryId, DateTime? asOf)
        {
            // asOf is inclusive, compared with DateOfAdjustment; null means the last row overall.
            return InventoryRegionOrdered(context, inventoryId).LastOrDefault(a => asOf == null || a.DateOfAdjustment <= asOf.Value);
        }

        /// <summary>
        /// Runs the cumulative loose, pack, net and cost totals and the average cost through an item's adjustments. A month's beginning
        /// adjustment restarts the totals at its values; a removal without a cost of its own takes the current average cost.
        /// </summary>
        private static void InventoryRegionRecalculate(FenlaRaEntities context, Guid inventoryId)
        {
            // Totals start at zero, so rows before an item's first beginning row add up from
            // nothing.
            decimal loose = 0, pack = 0, net = 0, cost = 0, average = 0;
            foreach (var a in InventoryRegionOrdered(context, inventoryId))
            {
                if (a.AdjustmentType == (int)AdjustmentType.BeginningMonth)
                {
                    // A beginning row is not repriced, even when its weight is negative.
                    loose = a.LooseWeight; pack = a.PackWeight; net = a.NetWeight; cost = a.Cost;
                }
                else
                {
                    // A removal that is not a manual override is priced at the running average,
                    // rounded to 4 places. Example: average 0.25 and net -400 give cost -100.
                    if (a.NetWeight < 0 && !a.IsManualCostOverride) a.Cost = Math.Round(a.NetWeight * average, 4);
                    loose += a.LooseWeight; pack += a.PackWeight; net += a.NetWeight; cost += a.Cost;
                }
                // The average is only updated while the net is not zero; at zero net it keeps its
                // last value instead of dividing by zero. Example: cost 500 over net 1000 gives
                // 0.5.
                if (net != 0) average = Math.Round(cost / net, 6);
                // The totals are written onto the tracked rows, so the next SaveChanges stores
                // them.
                a.CumulativeLoose = loose; a.CumulativePack = pack; a.CumulativeNet = net; a.CumulativeCost = cost; a.AverageCost = average;
            }
            var item = context.Inventories.FirstOrDefault(i => i.Id == inventoryId);
            // The item's average cost becomes the last row's average, or zero when it has no
            // closed rows.
            if (item != null) item.AverageCost = average;
        }

        private static InventoryAdjustment InventoryRegionNew(FenlaRaEntities context, Guid inventoryId, AdjustmentType type, decimal looseWeight, decimal cost, string unit, DateTime date, Guid userId, Guid transactionId, long number)
        {
            // The weight is used as both loose and net weight, the pack weight is left unset, and
            // one unit serves for weight and cost. The row is closed and added to the context, so
            // InventoryRegionOrdered sees it before any save.
            var adjustment = new InventoryAdjustment
            {
                Id = Guid.NewGuid(), InventoryId = inventoryId, UserId = userId, InventoryTransactionId = transactionId, TransactionNumber = number,
                AdjustmentType = (int)type, AdjustmentStatus = (int)AdjustmentStatus.Closed, AdjustmentDescription = string.Empty,
                LooseWeight = looseWeight, NetWeight = looseWeight, Cost = cost, UnitOfMeasure = unit ?? string.Empty, CostUnitOfMeasure = unit ?? string.Empty,
                DateOfAdjustment = date, EntryDate = DateTime.Now
            };
            context.InventoryAdjustments.Add(adjustment);
            return adjustment;
        }

        private static void InventoryRegionFill(InventoryAdjustment adjustment, InventoryAdjustmentInformation information, Guid userId)
        {
            adjustment.InventoryId = information.InventoryId;
            adjustment.UserId = information.UserId != Guid.Empty ? information.UserId : userId;
            adjustment.AdjustmentType = information.AdjustmentType;
            adjustment.AdjustmentStatus = information.AdjustmentStatus;
            adjustment.AdjustmentDescription = information.AdjustmentDescription ?? string.Empty;
            adjustment.LooseWeight = information.LooseWeight;
            adjustment.PackWeight = information.PackWeight;
            // The net weight is always loose plus pack; a net value sent by the client is not
            // used.
            adjustment.NetWeight = information.LooseWeight + information.PackWeight;
            adjustment.UnitOfMeasure = information.UnitOfMeasure ?? string.Empty;
            adjustment.Cost = information.Cost;
            // The cost unit falls back to the weight unit.
            adjustment.CostUnitOfMeasure = information.CostUnitOfMeasure ?? adjustment.UnitOfMeasure;
            // A non-zero cost counts as a manual override, so the recalculation keeps it; a zero
            // cost on a removal is replaced by the running average.
            adjustment.IsManualCostOverride = information.IsManualCostOverride || information.Cost != 0;
            adjustment.SalesShrinkage = information.SalesShrinkage;
            // An unset date (DateTime.MinValue) becomes now.
            adjustment.DateOfAdjustment = information.DateOfAdjustment == DateTime.MinValue ? DateTime.Now : information.DateOfAdjustment;
            adjustment.TicketItemId = information.TicketItemId;
            adjustment.PackId = information.PackId;
            adjustment.ShipmentItemId = information.ShipmentItemId;
            adjustment.TransferSentItemId = information.TransferSentItemId;
            adjustment.TransferReceivedItemId = information.TransferReceivedItemId;
            adjustment.FromInventoryAdjustmentId = information.FromInventoryAdjustmentId;
            adjustment.ToInventoryAdjustmentId = information.ToInventoryAdjustmentId;
            adjustment.FromInventoryId = information.FromInventoryId;
            adjustment.ToInventoryId = information.ToInventoryId;
            adjustment.AmountShipped = information.AmountShipped;
            adjustment.IsFullyShipped = information.IsFullyShipped;
        }

        private static long InventoryRegionNextTransactionNumber(FenlaRaEntities context)
        {
            // Both saved and unsaved rows are checked, so numbers handed out in one call don't
            // repeat before saving; with no rows at all the first number is 1.
            var saved = context.InventoryAdjustments.Select(a => (long?)a.TransactionNumber).Max() ?? 0;
            var local = context.InventoryAdjustments.Local.Select(a => (long?)a.TransactionNumber).Max() ?? 0;
            return Math.Max(saved, local) + 1;
        }

        /// <summary>
        /// Voids the closed adjustments that the filter picks when voidExisting is set; answers the inventory items they touched.
        /// </summary>
        private static List<Guid> InventoryRegionVoidFor(FenlaRaEntities context, System.Linq.Expressions.Expression<Func<InventoryAdjustment, bool>> filter, bool voidExisting)
        {
            // Without voidExisting nothing is voided and no item is reported.
            if (!voidExisting) return new List<Guid>();
            // The filter is an expression, so it runs in the database query; only closed rows are
            // voided.
            var rows = context.InventoryAdjustments.Where(filter).Where(a => a.AdjustmentStatus == (int)AdjustmentStatus.Closed).ToList();
            foreach (var row in rows)
            {
                row.AdjustmentStatus = (int)AdjustmentStatus.Void;
                row.VoidDate = DateTime.Now;
            }
            // Voided rows stay tracked with the Void status, so InventoryRegionOrdered leaves them
            // out of the next recalculation.
            return rows.Select(r => r.InventoryId).Distinct().ToList();
        }

        /// <summary>
        /// The lock that another user holds on one of the items, if any.
        /// </summary>
        private static InventoryAdjustmentLockInformation InventoryRegionForeignLock(FenlaRaEntities context, List<Guid> inventoryIds, Guid userId)
        {
            // The caller's own locks don't count; of several foreign locks only the first one
            // found is reported.
            var existing = context.InventoryAdjustmentLockings.FirstOrDefault(l => inventoryIds.Contains(l.InventoryId) && l.LockedByUserId != userId);
            if (existing == null) return null;
            return new InventoryAdjustmentLockInformation
            {
                Id = existing.Id, InventoryId = existing.InventoryId, DateLocked = existing.DateLocked, LockedByUserId = existing.LockedByUserId,
                LockedByUser = TicketUserName(context, existing.LockedByUserId),
                InventoryName = context.Inventories.Where(i => i.Id == existing.InventoryId).Select(i => i.PrintDescription).FirstOrDefault() ?? string.Empty
            };
        }

        private static bool InventoryRegionCanDelete(FenlaRaEntities context, Guid inventoryId)
        {
            // Voided rows and month beginnings don't stop a delete; any other closed row or any
            // pack does.
            return !context.InventoryAdjustments.Any(a => a.InventoryId == inventoryId && a.AdjustmentStatus == (int)AdjustmentStatus.Closed && a.AdjustmentType != (int)AdjustmentType.BeginningMonth)
                   && !context.Packs.Any(p => p.InventoryId == inventoryId);
        }

        private static InventoryStatusInformation InventoryRegionStatus(Inventory item, InventoryAdjustment last, InventoryAdjustment lastInPeriod)
        {
            // Starts from the item's own values; the last row, when given, replaces the totals,
            // unit and dates.
            var status = new InventoryStatusInformation { InventoryId = item.Id, Code = item.Code, PrintDescription = item.PrintDescription, AverageCost = item.AverageCost, UnitOfMeasure = item.DefaultUom };
            if (last != null)
            {
                status.AverageCost = last.AverageCost;
                status.CurrentCumulativeLoose = last.CumulativeLoose;
                status.CurrentCumulativePack = last.CumulativePack;
                status.CurrentCumulativeNet = last.CumulativeNet;
                status.CurrentCumulativeCost = last.CumulativeCost;
                status.UnitOfMeasure = last.UnitOfMeasure;
                status.LastAdjustmentDate = last.DateOfAdjustment;
                status.EntryDate = last.EntryDate;
            }
            if (lastInPeriod != null) status.LastAdjustmentDate = lastInPeriod.DateOfAdjustment;
            return status;
        }

        private static List<InventoryAdjustmentInformation> InventoryRegionAdjustments(FenlaRaEntities context, List<InventoryAdjustment> adjustments)
        {
            // Only the items named as From or To are looked up, in a single query.
            var inventoryIds = adjustments.SelectMany(a => new[] { a.FromInventoryId, a.ToInventoryId }).Where(i => i.HasValue).Select(i => i.Value).Distinct().ToList();
            var names = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id, i => i.PrintDescription);
            return adjustments.Select(a =>
            {
                var information = new InventoryAdjustmentInformation();
                CommodityRegionCopyValues(a, information);
                information.FromInventory = CommodityRegionLookup(names, a.FromInventoryId);
                information.ToInventory = CommodityRegionLookup(names, a.ToInventoryId);
                return information;
            }).ToList();
        }

        /// <summary>
        /// List entries of inventory items; with totals, the on-hand (net), packed and available (loose) weights and the cost as of the date
        /// (now when none is given).
        /// </summary>
        private static List<InventoryListInformation> InventoryRegionToList(FenlaRaEntities context, List<Inventory> items, DateTime? asOf, bool withTotals = true)
        {
            // Units, yards and list values are loaded whole into dictionaries so each item's
            // lookups don't query the database.
            var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id, u => u.Code);
            var yards = context.Yards.ToList().ToDictionary(y => y.Id, y => y.Name);
            var packTypes = context.UserDefinedListValues.ToList().ToDictionary(v => v.Id, v => v.CodeValue);
            // Entries are sorted by print description, whatever order the items came in.
            return items.OrderBy(i => i.PrintDescription).Select(i =>
            {
                var information = new InventoryListInformation
                {
                    Id = i.Id, Code = i.Code, PrintDescription = i.PrintDescription, MenuText = i.MenuText, DefaultUnitOfMeasure = i.DefaultUom,
                    DefaultUomId = i.DefaultUomId, PriceUomId = i.PriceUomId, Price = i.Price,
                    PriceUnitOfMeasure = CommodityRegionLookup(units, i.PriceUomId),
                    PackType = CommodityRegionLookup(packTypes, i.PackTypeUdlvId),
                    IsDisabled = i.IsDisabled, YardId = i.YardId, Yard = CommodityRegionLookup(yards, i.YardId),
                    ForegroundColor = i.ForegroundColor, BackgroundColor = i.BackgroundColor, TextSize = i.TextSize,
                    IsParentItem = i.IsParentItem, ParentId = i.ParentId, AverageCost = i.AverageCost, ReportGroupTypeUdlvId = i.ReportGroupTypeUdlvId, SalesShrinkage = i.SalesShrinkage
                };
                if (withTotals)
                {
                    // Each item loads its own rows to find the last one as of the date; an item
                    // with none keeps zero totals and the average cost stored on the item.
                    var last = InventoryRegionLastAdjustment(context, i.Id, asOf);
                    if (last != null)
                    {
                        // On hand and net weight both come from the cumulative net; available is
                        // the cumulative loose weight.
                        information.TotalOnHand = last.CumulativeNet;
                        information.NetWeight = last.CumulativeNet;
                        information.TotalPacked = last.CumulativePack;
                        information.TotalAvailable = last.CumulativeLoose;
                        information.CumulativeLoose = last.CumulativeLoose;
                        information.TotalCost = last.CumulativeCost;
                        information.AverageCost = last.AverageCost;
                    }
                }
                return information;
            }).ToList();
        }

        private static InventoryInformation InventoryRegionToInformation(FenlaRaEntities context, Inventory item)
        {
            var information = new InventoryInformation();
            CommodityRegionCopyValues(item, information);
            var commodities = context.InventoryCommodityXLinks.Where(x => x.InventoryId == item.Id).Select(x => x.Commodity).ToList();
            information.Commodities = CommodityRegionToList(context, commodities);
            // The location and row names are empty when no id is set or the id is not found.
            information.DefaultLocation = item.DefaultLocationId.HasValue ? context.Locations.Where(l => l.Id == item.DefaultLocationId.Value).Select(l => l.Name).FirstOrDefault() ?? string.Empty : string.Empty;
            information.DefaultRow = item.DefaultLocationRowId.HasValue ? context.LocationRows.Where(l => l.Id == item.DefaultLocationRowId.Value).Select(l => l.Name).FirstOrDefault() ?? string.Empty : string.Empty;
            return information;
        }
        #endregion
    }
}
