/*
 * Manages multi-yard groups of commodities and inventory items: items that share a ParentId form
 * one group, and an item with IsParentItem set heads it. Each public method runs its work as a
 * lambda through Run on a FenlaRaEntities context and returns a response. A failure sets
 * FailureInformation and leaves Success unset. Clone methods add a group member to a yard, promote
 * methods create a MultiYardParent row, and demote methods move an item into a group and rewrite
 * its link rows. The read methods list group heads, group members, or caller-supplied heads not
 * yet present in a yard. Methods that write call SaveChanges only when BypassSave is false;
 * otherwise their changes stay pending in the context.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region PRITAZAGeneric Methods
        public CloneParentCommodityResponse CloneParentCommodity(CloneParentCommodityRequest request)
        {
            return Run(request, context =>
            {
                // Both the parent and the target yard must exist. The yard is only checked here;
                // building the copy is left to CommodityRegionChildFromParent.
                var parent = context.Commodities.FirstOrDefault(c => c.Id == request.Id);
                if (parent == null) return new CloneParentCommodityResponse { FailureInformation = "Parent commodity not found" };
                if (!context.Yards.Any(y => y.Id == request.YardId)) return new CloneParentCommodityResponse { FailureInformation = "Yard not found" };
                CommodityRegionChildFromParent(context, parent, request.YardId);
                if (!request.BypassSave) context.SaveChanges();
                return new CloneParentCommodityResponse { Success = true };
            });
        }

        public CloneParentInventoryResponse CloneParentInventory(CloneParentInventoryRequest request)
        {
            return Run(request, context =>
            {
                var parent = context.Inventories.FirstOrDefault(i => i.Id == request.InventoryId);
                if (parent == null) return new CloneParentInventoryResponse { FailureInformation = "Parent inventory item not found" };
                if (!context.Yards.Any(y => y.Id == request.YardId)) return new CloneParentInventoryResponse { FailureInformation = "Yard not found" };
                // ParentGenericInventoryChild returns an existing member of the parent's group in
                // that yard when there is one, so cloning twice to the same yard adds no second
                // item.
                ParentGenericInventoryChild(context, parent, request.YardId);
                if (!request.BypassSave) context.SaveChanges();
                return new CloneParentInventoryResponse { Success = true };
            });
        }

        public PromoteCommodityToParentResponse PromoteToParent(PromoteCommodityToParentRequest request)
        {
            return Run(request, context =>
            {
                // Only a MultiYardParent row is created, with a fresh Id, and a null description
                // is stored as empty. No commodity is changed here; the new Id comes back as
                // ParentId.
                var parent = new MultiYardParent { Id = Guid.NewGuid(), Description = request.CommodityDescription ?? string.Empty, ParentType = ParentGenericCommodityType };
                context.MultiYardParents.Add(parent);
                if (!request.BypassSave) context.SaveChanges();
                return new PromoteCommodityToParentResponse { ParentId = parent.Id, Success = true };
            });
        }

        public PromoteInventoryItemToParentResponse PromoteInventoryToParent(PromoteInventoryItemToParentRequest request)
        {
            return Run(request, context =>
            {
                // Same as PromoteToParent, but the row is typed as an inventory group.
                var parent = new MultiYardParent { Id = Guid.NewGuid(), Description = request.Description ?? string.Empty, ParentType = ParentGenericInventoryType };
                context.MultiYardParents.Add(parent);
                if (!request.BypassSave) context.SaveChanges();
                return new PromoteInventoryItemToParentResponse { ParentId = parent.Id, Success = true };
            });
        }

        public GetParentCommoditiesResponse GetParentCommodities(GetParentCommoditiesRequest request)
        {
            return Run(request, context =>
            {
                var query = context.Commodities.Where(c => c.IsParentItem && !c.IsDisabled);
                // With the filter on, a commodity is kept only if no InventoryCommodityXLink
                // points at it, that is, if no inventory item is linked to it.
                if (request.IsInventoryFilterOn) query = query.Where(c => !context.InventoryCommodityXLinks.Any(x => x.CommodityId == c.Id));
                return new GetParentCommoditiesResponse { Commodities = CommodityRegionToList(context, query.ToList()), Success = true };
            });
        }

        public GetParentInventoryItemsResponse GetParentInventoryItems(GetParentInventoryItemsRequest request)
        {
            return Run(request, context =>
            {
                // With ProcessingOn set, heads whose InventoryProcessingDisabled flag is set are
                // also left out; with it off, that flag is ignored.
                var items = context.Inventories.Where(i => i.IsParentItem && !i.IsDisabled && (!request.ProcessingOn || !i.InventoryProcessingDisabled)).ToList();
                return new GetParentInventoryItemsResponse { ParentInventoryList = InventoryRegionToList(context, items, null), Success = true };
            });
        }

        public GetParentCommodityResponse GetParentCommodity(GetParentCommodityRequest request)
        {
            return Run(request, context =>
            {
                var parent = context.Commodities.FirstOrDefault(c => c.ParentId == request.ParentId && c.IsParentItem);
                // When no head is found, the call still succeeds and returns an empty
                // CommodityInformation rather than null.
                return new GetParentCommodityResponse { ParentCommodity = parent == null ? new CommodityInformation() : CommodityRegionToInformation(context, parent), Success = true };
            });
        }

        public GetParentInventoryItemResponse GetParentInventoryItem(GetParentInventoryItemRequest request)
        {
            return Run(request, context =>
            {
                var parent = context.Inventories.FirstOrDefault(i => i.ParentId == request.ParentId && i.IsParentItem);
                // When no head is found, an empty InventoryInformation is returned with Success
                // set, as for commodities.
                return new GetParentInventoryItemResponse { Inventory = parent == null ? new InventoryInformation() : InventoryRegionToInformation(context, parent), Success = true };
            });
        }

        public DemoteCommodityToChildResponse DemoteCommodityToChild(DemoteCommodityToChildRequest request)
        {
            return Run(request, context =>
            {
                var commodity = context.Commodities.FirstOrDefault(c => c.Id == request.CommodityId);
                if (commodity == null) return new DemoteCommodityToChildResponse { FailureInformation = "Commodity not found" };
                var group = commodity.ParentId;
                // The move is refused when the item already belongs to another, non-empty group
                // that still has other members. For example, an item in group G with request
                // ParentId H and a sibling in G is not demoted, and Success is still true. An item
                // alone in G, with an empty ParentId, or already in H is demoted.
                if (group != Guid.Empty && group != request.ParentId && context.Commodities.Any(c => c.ParentId == group && c.Id != commodity.Id))
                    return new DemoteCommodityToChildResponse { Demoted = false, Success = true };
                commodity.IsParentItem = false;
                commodity.ParentId = request.ParentId;
                commodity.LastModifiedDate = DateTime.Now;
                // All of the item's old link rows are dropped and replaced by one row for the new
                // group, so the item ends up with exactly one link, marked as not a head.
                context.MultiYardParentItemXLinks.RemoveRange(context.MultiYardParentItemXLinks.Where(x => x.ItemId == commodity.Id).ToList());
                context.MultiYardParentItemXLinks.Add(new MultiYardParentItemXLink { Id = Guid.NewGuid(), ParentId = request.ParentId, ItemId = commodity.Id, YardId = commodity.YardId, IsParentItem = false });
                if (!request.BypassSave) context.SaveChanges();
                return new DemoteCommodityToChildResponse { Demoted = true, Success = true };
            });
        }

        public DemoteInventoryToChildResponse DemoteInventoryToChild(DemoteInventoryToChildRequest request)
        {
            return Run(request, context =>
            {
                var item = context.Inventories.FirstOrDefault(i => i.Id == request.InventoryId);
                if (item == null) return new DemoteInventoryToChildResponse { FailureInformation = "Inventory item not found" };
                var group = item.ParentId;
                // Same guard as for commodities, checked against other inventory items of the old
                // group.
                if (group != Guid.Empty && group != request.ParentId && context.Inventories.Any(i => i.ParentId == group && i.Id != item.Id))
                    return new DemoteInventoryToChildResponse { Demoted = false, Success = true };
                item.IsParentItem = false;
                item.ParentId = request.ParentId;
                item.LastModifiedDate = DateTime.Now;
                // As with commodities, every inventory link of the item is replaced by a single
                // row for the new group.
                context.MultiYardParentInventoryXLinks.RemoveRange(context.MultiYardParentInventoryXLinks.Where(x => x.InventoryId == item.Id).ToList());
                context.MultiYardParentInventoryXLinks.Add(new MultiYardParentInventoryXLink { Id = Guid.NewGuid(), ParentId = request.ParentId, InventoryId = item.Id, YardId = item.YardId, IsParentItem = false });
                if (!request.BypassSave) context.SaveChanges();
                return new DemoteInventoryToChildResponse { Demoted = true, Success = true };
            });
        }

        public GetRelatedCommoditiesResponse GetRelatedCommodities(GetRelatedCommoditiesRequest request)
        {
            return Run(request, context =>
            {
                // An empty YardId means every yard, so all members of the group are returned.
                var related = context.Commodities.Where(c => c.ParentId == request.ParentId && (request.YardId == Guid.Empty || c.YardId == request.YardId)).ToList();
                return new GetRelatedCommoditiesResponse { ParentCommodityList = CommodityRegionToList(context, related), Success = true };
            });
        }

        public GetRelatedInventoryResponse GetRelatedInventory(GetRelatedInventoryRequest request)
        {
            return Run(request, context =>
            {
                // An empty YardId returns group members from every yard.
                var related = context.Inventories.Where(i => i.ParentId == request.ParentId && (request.YardId == Guid.Empty || i.YardId == request.YardId)).ToList();
                return new GetRelatedInventoryResponse { ParentInventoryList = InventoryRegionToList(context, related, null), Success = true };
            });
        }

        public GetFilteredAssignedCommoditesResponse GetFilteredAssignedCommodites(GetFilteredAssignedCommoditesRequest request)
        {
            return Run(request, context =>
            {
                // These are the groups that already have a commodity in the yard. For example, if
                // the yard holds a commodity with ParentId A, then for a list with heads of groups
                // A and B only B is returned.
                var assigned = context.Commodities.Where(c => c.YardId == request.YardId && c.ParentId != Guid.Empty).Select(c => c.ParentId).Distinct().ToList();
                // The caller's list is filtered in memory; a null list gives an empty result.
                var list = (request.ParentCommodityList ?? new List<CommodityListInformation>()).Where(c => !assigned.Contains(c.ParentId)).ToList();
                return new GetFilteredAssignedCommoditesResponse { ParentCommodityList = list, Success = true };
            });
        }

        public GetFilteredAssignedInventoryItemsResponse GetFilteredAssignedInventoryItems(GetFilteredAssignedInventoryItemsRequest request)
        {
            return Run(request, context =>
            {
                // Same filtering for inventory: heads whose group already has an item in the yard
                // are removed, and a null list gives an empty result.
                var assigned = context.Inventories.Where(i => i.YardId == request.YardId && i.ParentId != Guid.Empty).Select(i => i.ParentId).Distinct().ToList();
                var list = (request.InventoryListRequest ?? new List<InventoryListInformation>()).Where(i => !assigned.Contains(i.ParentId)).ToList();
                return new GetFilteredAssignedInventoryItemsResponse { InventoryItems = list, Success = true };
            });
        }

        /// <summary>
        /// MultiYardParent.ParentType of a group of commodities, and of a group of inventory items.
        /// </summary>
        private const int ParentGenericCommodityType = 0;
        private const int ParentGenericInventoryType = 1;

        /// <summary>
        /// The item of the parent's group in the yard: the existing one, else a copy of the parent made a child there.
        /// </summary>
        private static Inventory ParentGenericInventoryChild(FenlaRaEntities context, Inventory parent, Guid yardId)
        {
            // An item outside any group is used as its own group key. For example, a parent with
            // an empty ParentId and Id P gives group P, and the child gets ParentId P.
            var group = parent.ParentId != Guid.Empty ? parent.ParentId : parent.Id;
            // At most one existing member per group and yard is looked for. If one is found, it is
            // returned unchanged and no link row is added.
            var existing = context.Inventories.FirstOrDefault(i => i.ParentId == group && i.YardId == yardId);
            if (existing != null) return existing;
            var child = new Inventory();
            CommodityRegionCopyValues(parent, child);
            child.Id = Guid.NewGuid();
            child.YardId = yardId;
            child.ParentId = group;
            child.IsParentItem = false;
            // The copy starts with zero average cost and no default location or row instead of the
            // parent's values.
            child.AverageCost = 0;
            child.DefaultLocationId = null;
            child.DefaultLocationRowId = null;
            child.LastModifiedDate = DateTime.Now;
            context.Inventories.Add(child);
            // The link row uses the same group key and yard as the child, so group lookups through
            // links and through ParentId agree.
            context.MultiYardParentInventoryXLinks.Add(new MultiYardParentInventoryXLink { Id = Guid.NewGuid(), ParentId = group, InventoryId = child.Id, YardId = yardId, IsParentItem = false });
            return child;
        }
        #endregion
    }
}
