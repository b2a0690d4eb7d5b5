/*
 * Implements the back-office operations for packs, pack locks, inventory months and inventory
 * pricing. Each public operation runs its work inside Run with a data context and returns a
 * response; a rejected request sets FailureInformation instead of Success. Pack edits share one
 * lock check (PackRegionLockState compares the stored lock user, workstation and time with the
 * caller's). PackRegionFill copies the pack's fields, PackRegionLog records a PackLog row, and on
 * void, unvoid or explicit request PackRegionAdjust rewrites the pack's inventory adjustment and
 * recalculates the items involved. Every writing operation calls SaveChanges only when BypassSave
 * is false. Pack reads go through PackRegionToInformation, which loads the inventory items and
 * pack-list numbers for the whole batch at once.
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
        #region InventoryPack
        /// <summary>
        /// Creates or updates a pack from request.Pack. It stops with a failure when the pack is
        /// missing, its inventory item does not exist, another session holds the pack's lock, or
        /// the tag number is already used in the yard. It writes a PackLog entry but does not
        /// rewrite inventory adjustments; SaveAdjustmentFromPack, VoidPack and UnVoidPack call
        /// PackRegionAdjust for that.
        /// </summary>
        public SavePackResponse SavePack(SavePackRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Pack;
                if (information == null) return new SavePackResponse { FailureInformation = "No pack to save" };
                // These checks run before anything is added or changed, so a rejected save leaves
                // the context as it was.
                if (!context.Inventories.Any(i => i.Id == information.InventoryId)) return new SavePackResponse { FailureInformation = "Inventory item not found" };
                // When no stored pack has this Id, the save is treated as a new pack.
                var pack = context.Packs.FirstOrDefault(p => p.Id == information.Id);
                var userId = InventoryRegionUser(request);
                if (pack != null)
                {
                    // Only an existing pack is lock-checked. Lock states other than ItemIsLocked
                    // and ItemIsLockedByCurrentUserOnDifferentWorkstation let the save go on. This
                    // includes a lock the caller holds on this same workstation.
                    var state = PackRegionLockState(context, pack, request, PackRegionLockHours);
                    if (state == ItemLockEnum.ItemIsLocked || state == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation)
                        return new SavePackResponse { FailureInformation = PackRegionLockedText(context, pack) };
                }
                // Tag numbers must be unique per yard, and the pack's own row is excluded by Id so
                // resaving it passes. For example, saving tag 1045 into a yard where a different
                // pack already carries 1045 fails, while the same tag in another yard is allowed.
                if (context.Packs.Any(p => p.Id != information.Id && p.YardId == information.YardId && p.TagNumber == information.TagNumber))
                    return new SavePackResponse { FailureInformation = "Pack tag number " + information.TagNumber + " is already used in this yard" };
                // The old status must be captured before PackRegionFill overwrites it. A null
                // value marks a new pack, and it drives both the void-transition check and the
                // choice of log action below.
                var wasStatus = pack == null ? (int?)null : pack.PackStatus;
                if (pack == null)
                {
                    // An empty Id gets a fresh Guid. It is written back to the information so the
                    // new row and the information agree.
                    if (information.Id == Guid.Empty) information.Id = Guid.NewGuid();
                    // A creator given as Guid.Empty falls back to the requesting user.
                    pack = new Pack { Id = information.Id, CreatedByUserId = information.CreatedByUserId != Guid.Empty ? information.CreatedByUserId : userId, DateCreated = DateTime.Now };
                    context.Packs.Add(pack);
                }
                // PackRegionFill copies every editable field, including PackStatus. From here on,
                // pack holds the new values and wasStatus holds the old status.
                PackRegionFill(pack, information);
                // Either unit field may be missing, so the other one is used to find the unit: by
                // Id first, then by code. For example, UnitOfMeasureId empty with UnitOfMeasure
                // "LB" resolves through the code and fills both fields. When neither matches, both
                // stay as supplied.
                if (pack.UnitOfMeasureId == Guid.Empty || string.IsNullOrEmpty(pack.UnitOfMeasure))
                {
                    var unit = context.UnitsOfMeasures.FirstOrDefault(u => u.Id == pack.UnitOfMeasureId) ?? context.UnitsOfMeasures.FirstOrDefault(u => u.Code == pack.UnitOfMeasure);
                    if (unit != null) { pack.UnitOfMeasureId = unit.Id; pack.UnitOfMeasure = unit.Code; }
                }
                // Void stamps are set only on the transition into Void. Resaving a pack that was
                // already void keeps its original VoidDate and voider.
                if (pack.PackStatus == (int)PackStatus.Void && wasStatus != (int)PackStatus.Void)
                {
                    pack.VoidDate = DateTime.Now;
                    // The voider comes from the information when it is not null, otherwise from
                    // the request user.
                    pack.VoidedByUserId = information.VoidedByUserId ?? userId;
                    // A VoidReason row is added only when the information carries one. It is tied
                    // to the pack by ReferenceId and tagged VoidType.Pack, and a null description
                    // is stored as an empty string.
                    if (information.VoidReason != null)
                        context.VoidReasons.Add(new VoidReason { Id = Guid.NewGuid(), ReferenceId = pack.Id, UserListValueId = information.VoidReason.UserListValueId, Description = information.VoidReason.Description ?? string.Empty, VoidType = (int)VoidType.Pack, EntryDate = DateTime.Now });
                }
                // DateClosed is stamped once, only when the pack is Closed and has no date yet.
                // PackRegionFill has already copied any DateClosed the information supplied.
                if (pack.PackStatus == (int)PackStatus.Closed && pack.DateClosed == null) pack.DateClosed = DateTime.Now;
                // Optionally links a ticket item to this pack. The ticket head's customer is
                // copied only when the pack has no customer after PackRegionFill, so a customer
                // given in the information wins.
                if (request.TicketItemId.HasValue)
                {
                    var item = context.TicketItems.FirstOrDefault(t => t.Id == request.TicketItemId.Value);
                    if (item != null)
                    {
                        item.PackId = pack.Id;
                        if (pack.CustomerId == null) pack.CustomerId = item.TicketHead.CustomerId;
                    }
                }
                // The log action is chosen this way: no earlier status gives Pack_Added; a pack
                // that is now Void gives Pack_Voided, even when it was already void; anything else
                // gives Pack_Changed.
                PackRegionLog(context, pack, userId, wasStatus == null ? PackAction.Pack_Added : pack.PackStatus == (int)PackStatus.Void ? PackAction.Pack_Voided : PackAction.Pack_Changed);
                if (!request.BypassSave) context.SaveChanges();
                return new SavePackResponse { Success = true };
            });
        }

        public SavePacksResponse SavePacks(SavePacksRequest request)
        {
            // The request carries no packs: a caller that shares its context (BaseRequest.Context) saves the packs it has changed there.
            return Run(request, context =>
            {
                if (!request.BypassSave) context.SaveChanges();
                return new SavePacksResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns one pack. When LockPack is set, it also claims the pack's lock for the caller,
        /// but only after the same lock check that SavePack uses.
        /// </summary>
        public GetPackResponse GetPack(GetPackRequest request)
        {
            return Run(request, context =>
            {
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                if (pack == null) return new GetPackResponse { FailureInformation = "Pack not found" };
                if (request.LockPack)
                {
                    var state = PackRegionLockState(context, pack, request, PackRegionLockHours);
                    if (state == ItemLockEnum.ItemIsLocked || state == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation)
                        return new GetPackResponse { FailureInformation = PackRegionLockedText(context, pack) };
                    // The lock is written only after the check passes. A lock the caller already
                    // holds is overwritten with a new PackLockedOn, which restarts its age.
                    PackRegionSetLock(pack, request);
                    if (!request.BypassSave) context.SaveChanges();
                }
                // The single pack is wrapped in a list so it goes through the same batch converter
                // that the list operations use.
                return new GetPackResponse { Pack = PackRegionToInformation(context, new List<Pack> { pack }, false).First(), Success = true };
            });
        }

        /// <summary>
        /// Finds a pack by tag number for the mobile client. Without a YardId, packs in any yard
        /// match. When several packs match, the most recently created one is returned.
        /// </summary>
        public GetMobilePackByTagResponse GetMobilePackByTag(GetMobilePackByTagRequest request)
        {
            return Run(request, context =>
            {
                if (!request.PackNumber.HasValue) return new GetMobilePackByTagResponse { FailureInformation = "No pack number" };
                var number = request.PackNumber.Value;
                var pack = context.Packs.Where(p => p.TagNumber == number && (request.YardId == null || p.YardId == request.YardId.Value)).OrderByDescending(p => p.DateCreated).FirstOrDefault();
                if (pack == null) return new GetMobilePackByTagResponse { FailureInformation = "Pack " + number + " not found" };
                var information = PackRegionToInformation(context, new List<Pack> { pack }, false).First();
                var listInformation = new PackListInformation();
                // Mapper.Map fills the list-shaped object from the full information. Yard name and
                // status are then set from the pack itself, and a yard that cannot be found gives
                // an empty name.
                Mapper.Map(information, listInformation);
                listInformation.Yard = context.Yards.Where(y => y.Id == pack.YardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty;
                listInformation.Status = pack.PackStatus;
                return new GetMobilePackByTagResponse { Pack = listInformation, Success = true };
            });
        }

        /// <summary>
        /// Matches in the given yard by tag number, internal pack number, or both. A TagNumber of 0
        /// disables the tag half and an empty InternalPackNumber disables the internal half, so a
        /// request with both disabled finds nothing and fails. The newest match wins.
        /// </summary>
        public GetPackByTagNumberResponse GetPackByTagNumber(GetPackByTagNumberRequest request)
        {
            return Run(request, context =>
            {
                var internalNumber = request.InternalPackNumber ?? string.Empty;
                var pack = context.Packs.Where(p => p.YardId == request.YardId && ((request.TagNumber != 0 && p.TagNumber == request.TagNumber) || (internalNumber.Length > 0 && p.InternalPackNumber == internalNumber)))
                    .OrderByDescending(p => p.DateCreated).FirstOrDefault();
                // The failure text puts the optional Prefix before the tag number, and a null
                // Prefix adds nothing.
                if (pack == null) return new GetPackByTagNumberResponse { FailureInformation = "Pack " + (request.Prefix ?? string.Empty) + request.TagNumber + " not found" };
                return new GetPackByTagNumberResponse { Pack = PackRegionToInformation(context, new List<Pack> { pack }, false).First(), Success = true };
            });
        }

        /// <summary>
        /// The search text is trimmed first. Text that parses as a long is tried against both
        /// TagNumber and InternalPackNumber; other text is tried against InternalPackNumber only.
        /// For example, " 1045 " matches tag 1045 or internal number "1045". An empty search string
        /// matches a pack whose InternalPackNumber is empty.
        /// </summary>
        public GetPackBySearchStringResponse GetPackBySearchString(GetPackBySearchStringRequest request)
        {
            return Run(request, context =>
            {
                var text = (request.SearchString ?? string.Empty).Trim();
                long number;
                var isNumber = long.TryParse(text, out number);
                var pack = context.Packs.Where(p => p.YardId == request.YardId && ((isNumber && p.TagNumber == number) || p.InternalPackNumber == text))
                    .OrderByDescending(p => p.DateCreated).FirstOrDefault();
                if (pack == null) return new GetPackBySearchStringResponse { FailureInformation = "Pack " + text + " not found" };
                return new GetPackBySearchStringResponse { Pack = PackRegionToInformation(context, new List<Pack> { pack }, false).First(), Success = true };
            });
        }

        /// <summary>
        /// PackStatus is cast to int before the query because the stored column is an int. Packs
        /// come back ordered by tag number.
        /// </summary>
        public GetPackListResponse GetPackList(GetPackListRequest request)
        {
            return Run(request, context =>
            {
                var status = (int)request.PackStatus;
                var packs = context.Packs.Where(p => p.YardId == request.YardId && p.PackStatus == status).OrderBy(p => p.TagNumber).ToList();
                return new GetPackListResponse { Packs = PackRegionToInformation(context, packs, false), Success = true };
            });
        }

        /// <summary>
        /// A negative PackStatusFilter turns the status filter off and returns packs of every
        /// status for the item.
        /// </summary>
        public GetPacksByInventoryIdResponse GetPacksByInventoryId(GetPacksByInventoryIdRequest request)
        {
            return Run(request, context =>
            {
                var packs = context.Packs.Where(p => p.InventoryId == request.InventoryId && (request.PackStatusFilter < 0 || p.PackStatus == request.PackStatusFilter)).OrderBy(p => p.TagNumber).ToList();
                return new GetPacksByInventoryIdResponse { Packs = PackRegionToInformation(context, packs, false), Success = true };
            });
        }

        /// <summary>
        /// Lists the inventory items linked to a commodity through the cross-link table. Each
        /// item's PrintDescription is returned as its name.
        /// </summary>
        public GetInventoryQuickFromCommodityResponse GetInventoryQuickFromCommodity(GetInventoryQuickFromCommodityRequest request)
        {
            return Run(request, context =>
            {
                var items = context.InventoryCommodityXLinks.Where(x => x.CommodityId == request.CommodityId).Select(x => x.Inventory).ToList();
                return new GetInventoryQuickFromCommodityResponse
                {
                    InventoryQuickInfo = items.Select(i => new InventoryValueQuickInformation { Id = i.Id, InventoryName = i.PrintDescription, YardId = i.YardId }).ToList(),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Only a void pack can be unvoided. It returns to Closed whatever its status was before
        /// the void, and its void stamps are cleared.
        /// </summary>
        public UnVoidPackResponse UnVoidPack(UnVoidPackRequest request)
        {
            return Run(request, context =>
            {
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                if (pack == null) return new UnVoidPackResponse { FailureInformation = "Pack not found" };
                if (pack.PackStatus != (int)PackStatus.Void) return new UnVoidPackResponse { FailureInformation = "Pack " + pack.TagNumber + " is not void" };
                pack.PackStatus = (int)PackStatus.Closed;
                pack.VoidDate = null;
                pack.VoidedByUserId = null;
                PackRegionLog(context, pack, InventoryRegionUser(request), PackAction.Pack_Changed);
                // With the pack active again, PackRegionAdjust finds none of its closed pack
                // adjustments left (voiding voided them). It creates a new one and recalculates
                // the item.
                PackRegionAdjust(context, pack, InventoryRegionUser(request));
                if (!request.BypassSave) context.SaveChanges();
                return new UnVoidPackResponse { Success = true };
            });
        }

        /// <summary>
        /// Voids a pack unless it is Shipped or on a Manifest. A pack that is already void passes
        /// this check, and its VoidDate is reset to now.
        /// </summary>
        public VoidPackResponse VoidPack(VoidPackRequest request)
        {
            return Run(request, context =>
            {
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                if (pack == null) return new VoidPackResponse { FailureInformation = "Pack not found" };
                if (pack.PackStatus == (int)PackStatus.Shipped || pack.PackStatus == (int)PackStatus.Manifest)
                    return new VoidPackResponse { FailureInformation = "Pack " + pack.TagNumber + " is on a shipment and cannot be voided" };
                var userId = InventoryRegionUser(request);
                pack.PackStatus = (int)PackStatus.Void;
                pack.VoidDate = DateTime.Now;
                // The voider is the request's VoidedByUserId unless that is Guid.Empty, in which
                // case the requesting user is used.
                pack.VoidedByUserId = request.VoidedByUserId != Guid.Empty ? request.VoidedByUserId : userId;
                PackRegionLog(context, pack, userId, PackAction.Pack_Voided);
                // With the status now Void, PackRegionAdjust voids every closed adjustment of this
                // pack and recalculates the items they belonged to.
                PackRegionAdjust(context, pack, userId);
                if (!request.BypassSave) context.SaveChanges();
                return new VoidPackResponse { Success = true };
            });
        }

        /// <summary>
        /// Lists the inventory months of a yard, newest first, always starting from the current
        /// month. With CurrentOnly, that month is the only entry.
        /// </summary>
        public GetInventoryMonthsByYardResponse GetInventoryMonthsByYard(GetInventoryMonthsByYardRequest request)
        {
            return Run(request, context =>
            {
                var current = PackRegionCurrentMonth(context, request.YardId);
                var months = new List<DateTime> { current };
                if (!request.CurrentOnly)
                {
                    var beginning = (int)AdjustmentType.BeginningMonth;
                    // Every closed BeginningMonth adjustment date is cut to the first of its
                    // month. The cut happens in memory, after ToList.
                    months.AddRange(context.InventoryAdjustments.Where(a => a.Inventory.YardId == request.YardId && a.AdjustmentType == beginning && a.AdjustmentStatus == (int)AdjustmentStatus.Closed)
                        .Select(a => a.DateOfAdjustment).Distinct().ToList().Select(d => new DateTime(d.Year, d.Month, 1)));
                }
                // Distinct runs after the dates are cut to months. Beginning adjustments on 3 and
                // 5 March both become 1 March, and the current month is not listed twice.
                return new GetInventoryMonthsByYardResponse
                {
                    Months = months.Distinct().OrderByDescending(d => d).Select(d => new DateTimeListInformation { DateTimeItem = d }).ToList(),
                    Success = true
                };
            });
        }

        public GetPacksByInventoryIdAndMonthResponse GetPacksByInventoryIdAndMonth(GetPacksByInventoryIdAndMonthRequest request)
        {
            return Run(request, context =>
            {
                // The month is a half-open range. A StartDate of 17 March gives 1 March up to, but
                // not including, 1 April, so a pack created at midnight on 1 April belongs to
                // April.
                var start = new DateTime(request.StartDate.Year, request.StartDate.Month, 1);
                var end = start.AddMonths(1);
                var packs = context.Packs.Where(p => p.InventoryId == request.InventoryId && p.DateCreated >= start && p.DateCreated < end).OrderBy(p => p.TagNumber).ToList();
                return new GetPacksByInventoryIdAndMonthResponse { Packs = PackRegionToInformation(context, packs, false), Success = true };
            });
        }

        /// <summary>
        /// Suggests target-yard items for a transfer. An enabled item in request.YardId qualifies
        /// when it shares a parent group or a Code with any of the sent items. A null id list gives
        /// no sent items and therefore no suggestions.
        /// </summary>
        public GetSuggestedInventoryForTransferResponse GetSuggestedInventoryForTransfer(GetSuggestedInventoryForTransferRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.InventoryIds ?? new List<Guid>();
                var sent = context.Inventories.Where(i => ids.Contains(i.Id)).ToList();
                // Items whose ParentId is Guid.Empty are left out of the group list. Otherwise
                // every ungrouped item in the yard would match every other ungrouped item.
                var groups = sent.Where(i => i.ParentId != Guid.Empty).Select(i => i.ParentId).ToList();
                var codes = sent.Select(i => i.Code).ToList();
                var items = context.Inventories.Where(i => i.YardId == request.YardId && !i.IsDisabled && (groups.Contains(i.ParentId) || codes.Contains(i.Code))).ToList();
                return new GetSuggestedInventoryForTransferResponse { InventoryList = InventoryRegionToList(context, items, null), Success = true };
            });
        }

        /// <summary>
        /// Turns received transfer lines into Transfer adjustments. Every inventory item that gains
        /// or loses an adjustment is recalculated once at the end.
        /// </summary>
        public SaveInventoryAdjustmentFromTransferReceivableResponse SaveInventoryAdjustmentFromTransferReceivable(SaveInventoryAdjustmentFromTransferReceivableRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TransferReceivableIds ?? new List<Guid>();
                var userId = InventoryRegionUser(request);
                var touched = new List<Guid>();
                foreach (var item in context.TransferReceivedItems.Where(t => ids.Contains(t.Id)).ToList())
                {
                    // InventoryRegionVoidFor gets a predicate for this line's adjustments and the
                    // VoidExisting flag, and returns the inventory ids it affected, which are
                    // queued for recalculation.
                    touched.AddRange(InventoryRegionVoidFor(context, a => a.TransferReceivedItemId == item.Id, request.VoidExisting));
                    // When existing adjustments are kept and a closed one already exists for this
                    // line, the line is skipped so it is not counted twice.
                    if (!request.VoidExisting && context.InventoryAdjustments.Any(a => a.TransferReceivedItemId == item.Id && a.AdjustmentStatus == (int)AdjustmentStatus.Closed)) continue;
                    // The cost is the sent line's cost made positive when it is non-zero,
                    // otherwise price times net weight. A sent cost of -250 gives 250; no sent
                    // cost with price 0.10 and net 2000 gives 200.
                    var cost = item.TransferSentItem != null && item.TransferSentItem.Cost != 0 ? Math.Abs(item.TransferSentItem.Cost) : item.Price * item.NetWeight;
                    // The adjustment is dated by the transfer's delivery date and gets the next
                    // transaction number.
                    var adjustment = InventoryRegionNew(context, item.InventoryId, AdjustmentType.Transfer, item.NetWeight, cost, item.UnitOfMeasure, item.TransferReceivedHead.DateDelivered, userId, Guid.NewGuid(), InventoryRegionNextTransactionNumber(context));
                    adjustment.TransferReceivedItemId = item.Id;
                    adjustment.AdjustmentDescription = item.Description ?? string.Empty;
                    adjustment.IsManualCostOverride = true;
                    // A line that belongs to a pack is booked entirely as packed weight: no loose
                    // weight, and PackWeight equal to the line's net weight.
                    if (item.PackId.HasValue)
                    {
                        adjustment.LooseWeight = 0;
                        adjustment.PackWeight = item.NetWeight;
                        adjustment.PackId = item.PackId;
                    }
                    touched.Add(item.InventoryId);
                }
                // Distinct makes sure an item touched by several lines, or by both a void and a
                // new adjustment, is recalculated only once.
                foreach (var id in touched.Distinct()) InventoryRegionRecalculate(context, id);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveInventoryAdjustmentFromTransferReceivableResponse { Success = true };
            });
        }

        public GetCurrentInventoryMonthsResponse GetCurrentInventoryMonths(GetCurrentInventoryMonthsRequest request)
        {
            // Returns one month entry per yard id, in request order. A yard without closed
            // adjustments reports the month that PackRegionCurrentMonth falls back to, which is
            // today's month.
            return Run(request, context => new GetCurrentInventoryMonthsResponse
            {
                Months = (request.Yards ?? new List<Guid>()).Select(yardId => PackRegionMonth(PackRegionCurrentMonth(context, yardId))).ToList(),
                Success = true
            });
        }

        public GetInventoryForPriceOnlyResponse GetInventoryForPriceOnly(GetInventoryForPriceOnlyRequest request)
        {
            return Run(request, context =>
            {
                // Units and yards are loaded once into dictionaries, so resolving each item's
                // names needs no further queries.
                var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id, u => u.Code);
                var yards = context.Yards.ToList().ToDictionary(y => y.Id, y => y.Name);
                // Disabled items and parent items are excluded. A null YardId lists every yard,
                // ordered by print description.
                var items = context.Inventories.Where(i => !i.IsDisabled && !i.IsParentItem && (request.YardId == null || i.YardId == request.YardId.Value)).OrderBy(i => i.PrintDescription).ToList();
                return new GetInventoryForPriceOnlyResponse
                {
                    InventoryPriceList = items.Select(i => new InventoryPriceInformation
                    {
                        InventoryId = i.Id, InventoryCode = i.Code, PrintDescription = i.PrintDescription, Price = i.Price, MinPrice = i.MinPrice,
                        PriceUnitOfMeasure = CommodityRegionLookup(units, i.PriceUomId),
                        MinPriceUnitOfMeasure = CommodityRegionLookup(units, i.MinPriceUomId),
                        YardId = i.YardId, YardName = CommodityRegionLookup(yards, i.YardId)
                    }).ToList(),
                    Success = true
                };
            });
        }

        public GetPackLinesForViewerResponse GetPackLinesForViewer(GetPackLinesForViewerRequest request)
        {
            // Neither the request nor the response carries anything: the operation only answers that the pack lines can be viewed.
            return Run(request, context => new GetPackLinesForViewerResponse { Success = true });
        }

        /// <summary>
        /// Lists sent transfers. An empty yard list means every yard; otherwise a transfer matches
        /// when its sending or its receiving yard is listed. Finished transfers, voided transfers
        /// and the status filter are each applied only when the request asks for them.
        /// </summary>
        public GetYardTransfersByStatusResponse GetYardTransfersByStatus(GetYardTransfersByStatusRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.Yards ?? new List<Guid>();
                var transfers = context.TransferSentHeads.Where(t => (yards.Count == 0 || yards.Contains(t.YardId) || yards.Contains(t.ToYardId))
                    && (request.IncludeFinished || !t.IsFinished) && (request.IncludeVoided || t.VoidDate == null)
                    && (request.TransferStatus == null || t.TransferStatus == request.TransferStatus.Value)).OrderBy(t => t.TransferNumber).ToList();
                // Yard and inventory names are loaded into dictionaries once. Each transfer's
                // items are still queried separately inside the loop, which is one query per
                // transfer.
                var yardNames = context.Yards.ToList().ToDictionary(y => y.Id, y => y.Name);
                var inventoryNames = context.Inventories.ToList().ToDictionary(i => i.Id, i => i.PrintDescription);
                var list = transfers.Select(t =>
                {
                    var information = new TransferSentListInformation();
                    CommodityRegionCopyValues(t, information);
                    information.YardName = CommodityRegionLookup(yardNames, t.YardId);
                    information.ToYardName = CommodityRegionLookup(yardNames, t.ToYardId);
                    information.Items = context.TransferSentItems.Where(i => i.TransferSentHeadId == t.Id).ToList()
                        .Select(i => new TransferSentItemListInformation { InventoryName = CommodityRegionLookup(inventoryNames, i.InventoryId), Description = i.Description, NetWeight = i.NetWeight }).ToList();
                    return information;
                }).ToList();
                return new GetYardTransfersByStatusResponse { Transfers = list, Success = true };
            });
        }

        public GetInventoryListByIdsResponse GetInventoryListByIds(GetInventoryListByIdsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.InventoryIds ?? new List<Guid>();
                // Ids with no matching item are skipped. The results follow database order, not
                // the order of the request.
                return new GetInventoryListByIdsResponse { InventoriesInformation = context.Inventories.Where(i => ids.Contains(i.Id)).ToList().Select(i => InventoryRegionToInformation(context, i)).ToList(), Success = true };
            });
        }

        /// <summary>
        /// Overwrites Price and MinPrice for every listed item that exists; unknown inventory ids
        /// are skipped.
        /// </summary>
        public SaveInventoryPricesResponse SaveInventoryPrices(SaveInventoryPricesRequest request)
        {
            return Run(request, context =>
            {
                var units = context.UnitsOfMeasures.ToList();
                foreach (var price in request.InventoryPriceList ?? new List<InventoryPriceInformation>())
                {
                    var item = context.Inventories.FirstOrDefault(i => i.Id == price.InventoryId);
                    if (item == null) continue;
                    item.Price = price.Price;
                    item.MinPrice = price.MinPrice;
                    // Unit codes are matched ignoring case, so "lb" finds "LB". A code that
                    // matches no unit leaves the item's current unit id unchanged.
                    var unit = units.FirstOrDefault(u => string.Equals(u.Code, price.PriceUnitOfMeasure, StringComparison.OrdinalIgnoreCase));
                    if (unit != null) item.PriceUomId = unit.Id;
                    var minUnit = units.FirstOrDefault(u => string.Equals(u.Code, price.MinPriceUnitOfMeasure, StringComparison.OrdinalIgnoreCase));
                    if (minUnit != null) item.MinPriceUomId = minUnit.Id;
                    item.LastModifiedDate = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveInventoryPricesResponse { Success = true };
            });
        }

        /// <summary>
        /// Checks a shipment's net weight against the summed gross weights of its lines, within the
        /// shipping tolerances of the lines' inventory items.
        /// </summary>
        public CheckInventoryTolerancesResponse CheckInventoryTolerances(CheckInventoryTolerancesRequest request)
        {
            return Run(request, context =>
            {
                var lines = request.Inventory ?? new List<InventoryToleranceData>();
                // offBy is the shipment net minus the lines' gross total. Lines whose items have
                // no tolerance still count in this total.
                var offBy = request.ShipmentNetWeight - lines.Sum(l => l.GrossWeight);
                // each line may be off by its inventory item's shipping tolerance (a fraction of its weight); items without one are not checked
                decimal allowed = 0;
                var checkedAny = false;
                foreach (var line in lines)
                {
                    // A line without an inventory id takes the item of its contract line. When
                    // neither resolves, tolerance is 0 and the line adds no allowance.
                    var inventoryId = line.InventoryId ?? context.ContractItems.Where(c => c.Id == line.ContractItemId).Select(c => (Guid?)c.InventoryId).FirstOrDefault();
                    var tolerance = inventoryId.HasValue ? context.Inventories.Where(i => i.Id == inventoryId.Value).Select(i => i.ShippingTolerance).FirstOrDefault() : 0m;
                    if (tolerance <= 0) continue;
                    checkedAny = true;
                    allowed += line.GrossWeight * tolerance;
                }
                // With lines of 1000 and 2000 gross at tolerances 0.02 and 0, the allowance is 20.
                // A shipment net of 3015 (off by 15) meets it; 2970 (off by -30) does not. When no
                // line has a tolerance, the check always passes.
                var meets = !checkedAny || Math.Abs(offBy) <= allowed;
                return new CheckInventoryTolerancesResponse { MeetsTolerance = meets, ShipmentOffBy = offBy, Success = true };
            });
        }

        public GetLatestInventoryMonthByYardResponse GetLatestInventoryMonthByYard(GetLatestInventoryMonthByYardRequest request)
        {
            // Formats the yard's current inventory month as two-digit month and four-digit year
            // strings.
            return Run(request, context => new GetLatestInventoryMonthByYardResponse { Month = PackRegionMonth(PackRegionCurrentMonth(context, request.YardId)), Success = true });
        }

        public GetInventoryBeginningMonthAdjustmentResponse GetInventoryBeginningMonthAdjustment(GetInventoryBeginningMonthAdjustmentRequest request)
        {
            return Run(request, context =>
            {
                // Takes the last BeginningMonth adjustment in the order that
                // InventoryRegionOrdered returns.
                var found = InventoryRegionOrdered(context, request.InventoryId).LastOrDefault(a => a.AdjustmentType == (int)AdjustmentType.BeginningMonth);
                return new GetInventoryBeginningMonthAdjustmentResponse
                {
                    WasAdjustmentFound = found != null,
                    InventoryAdjustmentInformation = found == null ? null : InventoryRegionAdjustments(context, new List<InventoryAdjustment> { found }).First(),
                    Success = true
                };
            });
        }

        public GetFirstInventoryAdjustmentResponse GetFirstInventoryAdjustment(GetFirstInventoryAdjustmentRequest request)
        {
            return Run(request, context =>
            {
                // Takes the first adjustment in that same order. An item with no adjustments
                // reports WasAdjustmentFound false and still succeeds.
                var found = InventoryRegionOrdered(context, request.InventoryId).FirstOrDefault();
                return new GetFirstInventoryAdjustmentResponse
                {
                    WasAdjustmentFound = found != null,
                    InventoryAdjustmentInformation = found == null ? null : InventoryRegionAdjustments(context, new List<InventoryAdjustment> { found }).First(),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Finds the adjustment just before the given one in the item's ordered list.
        /// </summary>
        public GetPreviousInventoryAdjustmentResponse GetPreviousInventoryAdjustment(GetPreviousInventoryAdjustmentRequest request)
        {
            return Run(request, context =>
            {
                if (request.InventoryAdjustment == null) return new GetPreviousInventoryAdjustmentResponse { FailureInformation = "No adjustment given" };
                var rows = InventoryRegionOrdered(context, request.InventoryAdjustment.InventoryId);
                var index = rows.FindIndex(a => a.Id == request.InventoryAdjustment.Id);
                // Given rows A, B and C: C gives B, A gives nothing, and an adjustment missing
                // from the list (for example, one not yet saved) gives the last row dated on or
                // before its DateOfAdjustment.
                var found = index > 0 ? rows[index - 1] : index < 0 ? rows.LastOrDefault(a => a.DateOfAdjustment <= request.InventoryAdjustment.DateOfAdjustment) : null;
                return new GetPreviousInventoryAdjustmentResponse
                {
                    WasInventoryAdjustmentFound = found != null,
                    PreviousInventoryAdjustment = found == null ? null : InventoryRegionAdjustments(context, new List<InventoryAdjustment> { found }).First(),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Rebuilds a pack's inventory adjustment on request. It is refused when
        /// InventoryRegionForeignLock reports a lock on the pack's item for this user.
        /// </summary>
        public SaveAdjustmentFromPackResponse SaveAdjustmentFromPack(SaveAdjustmentFromPackRequest request)
        {
            return Run(request, context =>
            {
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                if (pack == null) return new SaveAdjustmentFromPackResponse { FailureInformation = "Pack not found" };
                var userId = InventoryRegionUser(request);
                var locked = InventoryRegionForeignLock(context, new List<Guid> { pack.InventoryId }, userId);
                if (locked != null) return new SaveAdjustmentFromPackResponse { FailureInformation = "Inventory item " + locked.InventoryName + " is locked for inventory calculations" };
                PackRegionAdjust(context, pack, userId);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveAdjustmentFromPackResponse { Success = true };
            });
        }

        public GetBasicInventoryByYardResponse GetBasicInventoryByYard(GetBasicInventoryByYardRequest request)
        {
            return Run(request, context => new GetBasicInventoryByYardResponse
            {
                InventoryList = context.Inventories.Where(i => i.YardId == request.YardId && !i.IsDisabled).OrderBy(i => i.PrintDescription).ToList()
                    .Select(i => new FenlaRa.Service.Contracts.BackOffice.Information.Inventory.BasicInventoryInformation { Id = i.Id, Code = i.Code, PrintDescription = i.PrintDescription }).ToList(),
                Success = true
            });
        }

        /// <summary>
        /// Recalculates one item. The lock check comes before the existence check, and the lock
        /// details go into the response only when ReturnLock is set.
        /// </summary>
        public RecalculateInventoryByIdResponse RecalculateInventoryById(RecalculateInventoryByIdRequest request)
        {
            return Run(request, context =>
            {
                var userId = InventoryRegionUser(request);
                var locked = InventoryRegionForeignLock(context, new List<Guid> { request.InventoryId }, userId);
                if (locked != null)
                    return new RecalculateInventoryByIdResponse { InventoryLockInformation = request.ReturnLock ? locked : null, FailureInformation = "Inventory item " + locked.InventoryName + " is locked for inventory calculations" };
                if (!context.Inventories.Any(i => i.Id == request.InventoryId)) return new RecalculateInventoryByIdResponse { FailureInformation = "Inventory item not found" };
                InventoryRegionRecalculate(context, request.InventoryId);
                if (!request.BypassSave) context.SaveChanges();
                return new RecalculateInventoryByIdResponse { Success = true };
            });
        }

        /// <summary>
        /// Sets the customer on every listed pack that exists; ids with no pack are skipped.
        /// </summary>
        public UpdatePackBoughtFromCustomerResponse UpdatePackBoughtFromCustomer(UpdatePackBoughtFromCustomerRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.PackIdList ?? new List<Guid>();
                foreach (var pack in context.Packs.Where(p => ids.Contains(p.Id)).ToList()) pack.CustomerId = request.CustomerId;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdatePackBoughtFromCustomerResponse { Success = true };
            });
        }

        /// <summary>
        /// An empty yard list returns packs from every yard. UseInventoryPrintDescription replaces
        /// each pack's own print description with its inventory item's.
        /// </summary>
        public GetPacksByPackStatusResponse GetPacksByPackStatus(GetPacksByPackStatusRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.YardIds ?? new List<Guid>();
                var status = (int)request.PackStatus;
                var packs = context.Packs.Where(p => p.PackStatus == status && (yards.Count == 0 || yards.Contains(p.YardId))).OrderBy(p => p.TagNumber).ToList();
                return new GetPacksByPackStatusResponse { Packs = PackRegionToInformation(context, packs, request.UseInventoryPrintDescription), Success = true };
            });
        }

        /// <summary>
        /// Claims the pack's lock for the caller after the same check that SavePack and GetPack
        /// use. A success always reports ItemIsLockedByCurrentUserOnSameWorkstation.
        /// </summary>
        public LockPackResponse LockPack(LockPackRequest request)
        {
            return Run(request, context =>
            {
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                if (pack == null) return new LockPackResponse { PackLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Pack not found" };
                var state = PackRegionLockState(context, pack, request, PackRegionLockHours);
                if (state == ItemLockEnum.ItemIsLocked || state == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation)
                    return new LockPackResponse { PackLockEnum = state, FailureInformation = PackRegionLockedText(context, pack) };
                PackRegionSetLock(pack, request);
                if (!request.BypassSave) context.SaveChanges();
                return new LockPackResponse { PackLockEnum = ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation, Success = true };
            });
        }

        /// <summary>
        /// Reports the lock state without changing anything. A missing pack is still a success with
        /// ItemDoesNotExist. A positive TimeLimit replaces the default age limit of
        /// PackRegionLockHours.
        /// </summary>
        public CheckPackLockResponse CheckPackLock(CheckPackLockRequest request)
        {
            return Run(request, context =>
            {
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                if (pack == null) return new CheckPackLockResponse { PackLockEnum = ItemLockEnum.ItemDoesNotExist, Success = true };
                var state = PackRegionLockState(context, pack, request, request.TimeLimit > 0 ? request.TimeLimit : PackRegionLockHours);
                // The holder's name and workstation come from the stored lock fields, not from the
                // computed state. They are therefore filled whenever a lock user is recorded, even
                // when the state computed above differs.
                var locked = pack.PackLockedByUserId.HasValue;
                return new CheckPackLockResponse
                {
                    PackLockEnum = state,
                    PackLockedBy = locked ? TicketUserName(context, pack.PackLockedByUserId) : string.Empty,
                    PackLockedWorkstation = locked ? pack.PackLockedWorkstation ?? string.Empty : string.Empty,
                    Success = true
                };
            });
        }

        /// <summary>
        /// Clears a pack's lock whoever holds it; only the user is compared, not the workstation.
        /// </summary>
        public UnlockPackResponse UnlockPack(UnlockPackRequest request)
        {
            return Run(request, context =>
            {
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                if (pack == null) return new UnlockPackResponse { PackLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Pack not found" };
                if (!pack.PackLockedByUserId.HasValue) return new UnlockPackResponse { PackLockEnum = ItemLockEnum.ItemIsNotLocked, Success = true };
                var byOther = pack.PackLockedByUserId.Value != InventoryRegionUser(request);
                PackRegionClearLock(pack);
                if (!request.BypassSave) context.SaveChanges();
                // When the lock belonged to another user, the result is
                // ItemUnlockedByAdministrator so the caller can tell it removed someone else's
                // lock.
                return new UnlockPackResponse { PackLockEnum = byOther ? ItemLockEnum.ItemUnlockedByAdministrator : ItemLockEnum.ItemIsNotLocked, Success = true };
            });
        }

        public UnlockAllPacksResponse UnlockAllPacks(UnlockAllPacksRequest request)
        {
            return Run(request, context =>
            {
                // Every pack's lock, as the other UnlockAll operations do: the client's ServiceHelper fills UserId on every request.
                foreach (var pack in context.Packs.Where(p => p.PackLockedByUserId != null).ToList())
                    PackRegionClearLock(pack);
                if (!request.BypassSave) context.SaveChanges();
                return new UnlockAllPacksResponse { Success = true };
            });
        }

        public GetAllLockedPacksResponse GetAllLockedPacks(GetAllLockedPacksRequest request)
        {
            return Run(request, context =>
            {
                // Oldest locks come first. Each holder's name is looked up per pack through
                // TicketUserName.
                var packs = context.Packs.Where(p => p.PackLockedByUserId != null).OrderBy(p => p.PackLockedOn).ToList();
                var yards = context.Yards.ToList().ToDictionary(y => y.Id, y => y.Name);
                return new GetAllLockedPacksResponse
                {
                    LockedPacks = packs.Select(p => new PackUnlockViewerInformation
                    {
                        Id = p.Id, PackNumber = p.TagNumber, PackLockedUser = TicketUserName(context, p.PackLockedByUserId), PackLockedOn = p.PackLockedOn,
                        PackLockedWorkstation = p.PackLockedWorkstation, YardName = CommodityRegionLookup(yards, p.YardId)
                    }).ToList(),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Hours after which a pack lock has expired when the caller gives no time limit (CheckTripLockRequest's default of 4).
        /// </summary>
        private const double PackRegionLockHours = 4;

        /// <summary>
        /// The lock state of a pack as seen by the caller (request's user and workstation).
        /// </summary>
        private static ItemLockEnum PackRegionLockState(FenlaRaEntities context, Pack pack, BaseRequest request, double hours)
        {
            // Passes the stored lock fields, the caller's user and workstation, and the age limit
            // in hours to TicketLockStateOf, which decides the state.
            return TicketLockStateOf(pack.PackLockedByUserId, pack.PackLockedOn, pack.PackLockedWorkstation, InventoryRegionUser(request), PackRegionWorkstation(request), hours);
        }

        private static string PackRegionWorkstation(BaseRequest request)
        {
            // The request's Workstation is preferred, with MachineName as the fallback. When both
            // are missing, the workstation is an empty string.
            return !string.IsNullOrEmpty(request.Workstation) ? request.Workstation : request.MachineName ?? string.Empty;
        }

        private static void PackRegionSetLock(Pack pack, BaseRequest request)
        {
            // This overwrites any earlier lock, so relocking by the same caller moves PackLockedOn
            // to now.
            pack.PackLockedByUserId = InventoryRegionUser(request);
            pack.PackLockedOn = DateTime.Now;
            pack.PackLockedWorkstation = PackRegionWorkstation(request);
        }

        private static void PackRegionClearLock(Pack pack)
        {
            // All three lock fields are cleared together. The other lock code tests
            // PackLockedByUserId to decide whether a pack is locked.
            pack.PackLockedByUserId = null;
            pack.PackLockedOn = null;
            pack.PackLockedWorkstation = null;
        }

        private static string PackRegionLockedText(FenlaRaEntities context, Pack pack)
        {
            return "Pack " + pack.TagNumber + " is locked by " + TicketUserName(context, pack.PackLockedByUserId) + " on " + pack.PackLockedWorkstation;
        }

        /// <summary>
        /// Copies the editable fields from the information onto the entity. Null strings are stored
        /// as empty strings.
        /// </summary>
        private static void PackRegionFill(Pack pack, PackInformation information)
        {
            pack.InventoryId = information.InventoryId;
            pack.YardId = information.YardId;
            pack.LocationId = information.LocationId;
            pack.RowId = information.RowId;
            pack.CustomerId = information.CustomerId;
            pack.PackTypeUdlvId = information.PackTypeUdlvId;
            pack.UnitOfMeasureId = information.UnitOfMeasureId;
            pack.TagNumber = information.TagNumber;
            pack.InternalPackNumber = information.InternalPackNumber ?? string.Empty;
            pack.InternalNumberEdited = information.InternalNumberEdited;
            pack.PackStatus = information.PackStatus;
            pack.PrintDescription = information.PrintDescription ?? string.Empty;
            pack.GrossWeight = information.GrossWeight;
            pack.TareWeight = information.TareWeight;
            // A net weight of 0 is derived from gross minus tare: gross 5200 and tare 200 give
            // 5000. A non-zero net weight is kept as given.
            pack.NetWeight = information.NetWeight != 0 ? information.NetWeight : information.GrossWeight - information.TareWeight;
            pack.ScaleGrossWeight = information.ScaleGrossWeight;
            pack.ScaleTareWeight = information.ScaleTareWeight;
            pack.UnitOfMeasure = information.UnitOfMeasure ?? string.Empty;
            pack.Quantity = information.Quantity;
            pack.Cost = information.Cost;
            // DateClosed is overwritten only when supplied, so a save without it keeps the stored
            // date.
            if (information.DateClosed.HasValue) pack.DateClosed = information.DateClosed;
        }

        private static void PackRegionLog(FenlaRaEntities context, Pack pack, Guid userId, PackAction action)
        {
            // The log row snapshots the pack's weights, status, unit and quantity after the
            // change, along with the acting user and the action.
            context.PackLogs.Add(new PackLog
            {
                Id = Guid.NewGuid(), PackId = pack.Id, InventoryId = pack.InventoryId, UserId = userId, ActionDateTime = DateTime.Now, Action = (int)action,
                GrossWeight = pack.GrossWeight, TareWeight = pack.TareWeight, NetWeight = pack.NetWeight, Status = pack.PackStatus, UnitOfMeasure = pack.UnitOfMeasure, Quantity = pack.Quantity
            });
        }

        /// <summary>
        /// Brings the pack's inventory adjustment in line with the pack: the pack's net weight moves from loose to packed weight of its
        /// inventory item; a voided pack's adjustment is voided, and a changed pack replaces its old adjustment.
        /// </summary>
        private static void PackRegionAdjust(FenlaRaEntities context, Pack pack, Guid userId)
        {
            // Only closed adjustments of type Pack for this pack are considered. Their items are
            // remembered so that any item losing an adjustment gets recalculated.
            var packType = (int)AdjustmentType.Pack;
            var existing = context.InventoryAdjustments.Where(a => a.PackId == pack.Id && a.AdjustmentType == packType && a.AdjustmentStatus == (int)AdjustmentStatus.Closed).ToList();
            var touched = existing.Select(a => a.InventoryId).ToList();
            var active = pack.PackStatus != (int)PackStatus.Void;
            // An adjustment is kept only when it still matches the pack's current item and net
            // weight; every other one is voided, and a void pack loses all of them. A pack moved
            // from item X to item Y voids X's adjustment, creates one on Y, and recalculates both.
            var current = existing.FirstOrDefault(a => a.InventoryId == pack.InventoryId && a.PackWeight == pack.NetWeight);
            foreach (var adjustment in existing.Where(a => !active || a != current))
            {
                adjustment.AdjustmentStatus = (int)AdjustmentStatus.Void;
                adjustment.VoidDate = DateTime.Now;
            }
            if (active && current == null)
            {
                // The new adjustment is dated by the pack's creation date and has cost 0 with
                // IsManualCostOverride. It receives the negated net weight; PackWeight is then set
                // to the pack's net weight and NetWeight to 0.
                var adjustment = InventoryRegionNew(context, pack.InventoryId, AdjustmentType.Pack, -pack.NetWeight, 0m, pack.UnitOfMeasure, pack.DateCreated, userId, Guid.NewGuid(), InventoryRegionNextTransactionNumber(context));
                adjustment.PackWeight = pack.NetWeight;
                adjustment.NetWeight = 0;
                adjustment.PackId = pack.Id;
                adjustment.IsManualCostOverride = true;
                adjustment.AdjustmentDescription = "Pack " + pack.TagNumber;
            }
            // The pack's current item is always recalculated, even when its adjustment was kept
            // unchanged.
            touched.Add(pack.InventoryId);
            foreach (var id in touched.Distinct()) InventoryRegionRecalculate(context, id);
        }

        /// <summary>
        /// The first day of a yard's current inventory month: the latest month's beginning among its items, else the month of its first
        /// adjustment, else this month.
        /// </summary>
        private static DateTime PackRegionCurrentMonth(FenlaRaEntities context, Guid yardId)
        {
            var beginning = (int)AdjustmentType.BeginningMonth;
            var rows = context.InventoryAdjustments.Where(a => a.Inventory.YardId == yardId && a.AdjustmentStatus == (int)AdjustmentStatus.Closed);
            // The cast to nullable makes Max and Min return null on an empty set instead of
            // throwing. This lets the fallback chain continue.
            var latest = rows.Where(a => a.AdjustmentType == beginning).Select(a => (DateTime?)a.DateOfAdjustment).Max();
            // With beginning adjustments in February and March, the result is 1 March. With none,
            // but a first adjustment on 12 January, the result is 1 January. With no closed
            // adjustments at all, it is the first of this month.
            var date = latest ?? rows.Select(a => (DateTime?)a.DateOfAdjustment).Min() ?? DateTime.Today;
            return new DateTime(date.Year, date.Month, 1);
        }

        private static YardInventoryMonthQuickInformation PackRegionMonth(DateTime month)
        {
            // The month is zero-padded, so March becomes "03", and the year has four digits.
            return new YardInventoryMonthQuickInformation { CurrentInventoryMonth = month.ToString("MM"), CurrentInventoryYear = month.ToString("yyyy") };
        }

        private static List<PackInformation> PackRegionToInformation(FenlaRaEntities context, List<Pack> packs, bool useInventoryPrintDescription)
        {
            // Inventory items and pack-list numbers are each fetched in one query for the whole
            // batch. The location row name is still queried per pack.
            var inventoryIds = packs.Select(p => p.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            var packIds = packs.Select(p => p.Id).ToList();
            var packLists = context.PackListItems.Where(i => packIds.Contains(i.PackId)).Select(i => new { i.PackId, i.PackListHead.PackListNumber }).ToList();
            return packs.Select(p =>
            {
                var information = new PackInformation();
                CommodityRegionCopyValues(p, information);
                Inventory item;
                // A pack whose inventory item cannot be found gets an empty code and name instead
                // of failing.
                inventories.TryGetValue(p.InventoryId, out item);
                information.InventoryCode = item != null ? item.Code : string.Empty;
                information.InventoryName = item != null ? item.PrintDescription : string.Empty;
                if (useInventoryPrintDescription && item != null) information.PrintDescription = item.PrintDescription;
                information.Customer = ShippingCustomerName(p.Customer);
                information.Location = p.Location != null ? p.Location.Name : string.Empty;
                information.Row = p.RowId.HasValue ? context.LocationRows.Where(r => r.Id == p.RowId.Value).Select(r => r.Name).FirstOrDefault() ?? string.Empty : string.Empty;
                information.PackType = p.UserDefinedListValue != null ? p.UserDefinedListValue.CodeValue : string.Empty;
                // A pack that is on no pack list gets null. When it is on several, the first
                // number returned is used.
                information.PackListNumber = packLists.Where(l => l.PackId == p.Id).Select(l => (long?)l.PackListNumber).FirstOrDefault();
                return information;
            }).ToList();
        }
        #endregion
    }
}
