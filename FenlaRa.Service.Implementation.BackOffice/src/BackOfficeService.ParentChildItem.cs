/*
 * Copies data between members of multi-yard groups and builds inventory groups from commodities.
 * CopyParentPricing pushes a given commodity's scale prices, tier prices and rewards to the other
 * members of its group in chosen yards. CopyCommodityToInventoryParent makes one inventory item
 * per commodity, in a new or chosen inventory group, and links it back to the commodity.
 * CreateChildInventoryFromParent adds members of inventory groups to yards through
 * ParentGenericInventoryChild. GetParentInventoryFromCommodity finds the inventory group heads
 * already used by a commodity's group. The writing methods save only when BypassSave is false.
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
        #region ParentChildItem
        public CopyParentPricingResponse CopyParentPricing(CopyParentPricingRequest request)
        {
            return Run(request, context =>
            {
                // Only members in these yards are updated; an empty or null yard list matches no
                // member, so nothing changes.
                var yards = (request.YardList ?? new List<YardListInformation>()).Select(y => y.Id).ToList();
                foreach (var parentInformation in request.ParentCommodityList ?? new List<CommodityListInformation>())
                {
                    var parent = context.Commodities.FirstOrDefault(c => c.Id == parentInformation.Id);
                    // A commodity that is missing or has no group is skipped, since it has no
                    // siblings to copy to.
                    if (parent == null || parent.ParentId == Guid.Empty) continue;
                    // The parent's tiers and rewards are read once, before any child is changed,
                    // and the same rows are copied to every child.
                    var tiers = context.CommodityPricings.Where(p => p.CommodityId == parent.Id).ToList();
                    var rewards = context.CommodityRewards.Where(r => r.CommodityId == parent.Id).ToList();
                    // Members are siblings in the same group in the chosen yards, never the parent
                    // itself.
                    var children = context.Commodities.Where(c => c.ParentId == parent.ParentId && c.Id != parent.Id && yards.Contains(c.YardId)).ToList();
                    foreach (var child in children)
                    {
                        // The three flags work independently, so any mix of scale prices, tier
                        // prices and rewards can be copied.
                        if (request.CopyScalePrices)
                        {
                            child.ScalePrice = parent.ScalePrice;
                            child.ScaleUomId = parent.ScaleUomId;
                            child.MaxPrice = parent.MaxPrice;
                            child.MaxPriceUomId = parent.MaxPriceUomId;
                            child.LastModifiedDate = DateTime.Now;
                        }
                        if (request.CopyTierPrices)
                        {
                            // The child's tiers are replaced, not merged: all its old rows go
                            // first, so a parent with no tiers leaves the child with none.
                            context.CommodityPricings.RemoveRange(context.CommodityPricings.Where(p => p.CommodityId == child.Id).ToList());
                            foreach (var tier in tiers)
                                context.CommodityPricings.Add(new CommodityPricing { Id = Guid.NewGuid(), CommodityId = child.Id, ThresholdQuantity = tier.ThresholdQuantity, AddPrice = tier.AddPrice, TierPrice = tier.TierPrice });
                        }
                        if (request.CopyRewards)
                        {
                            child.IsReward = parent.IsReward;
                            // Rewards are replaced the same way, and the IsReward flag is copied
                            // with them.
                            context.CommodityRewards.RemoveRange(context.CommodityRewards.Where(r => r.CommodityId == child.Id).ToList());
                            foreach (var reward in rewards)
                                context.CommodityRewards.Add(new CommodityReward { Id = Guid.NewGuid(), CommodityId = child.Id, UomId = reward.UomId, Points = reward.Points, RewardLevel = reward.RewardLevel });
                        }
                    }
                }
                if (!request.BypassSave) context.SaveChanges();
                return new CopyParentPricingResponse { Success = true };
            });
        }

        public CopyCommodityToInventoryParentResponse CopyCommodityToInventoryParent(CopyCommodityToInventoryParentRequest request)
        {
            return Run(request, context =>
            {
                foreach (var entry in request.ParentCommodityList ?? new List<CommodityToInventoryListInformation>())
                {
                    // Entries without commodity data, or whose commodity is not found, are
                    // skipped.
                    var commodity = entry.CommodityInfo == null ? null : context.Commodities.FirstOrDefault(c => c.Id == entry.CommodityInfo.Id);
                    if (commodity == null) continue;
                    // An entry that neither makes a new head nor names a group stops the whole
                    // call. Items added for earlier entries are not saved by this call, since
                    // SaveChanges below is not reached.
                    if (!entry.MakeInventoryParent && !entry.SelectedParentId.HasValue)
                        return new CopyCommodityToInventoryParentResponse { FailureInformation = "Select a parent inventory item for " + commodity.PrintDescription };
                    // With MakeInventoryParent set, a fresh group key is made, a MultiYardParent
                    // row of inventory type is added, and the new item heads that group; otherwise
                    // the item joins the chosen group as a member.
                    var group = entry.MakeInventoryParent ? Guid.NewGuid() : entry.SelectedParentId.Value;
                    if (entry.MakeInventoryParent)
                        context.MultiYardParents.Add(new MultiYardParent { Id = group, Description = commodity.PrintDescription ?? string.Empty, ParentType = ParentGenericInventoryType });
                    var item = new Inventory
                    {
                        Id = Guid.NewGuid(), YardId = commodity.YardId, ParentId = group, IsParentItem = entry.MakeInventoryParent,
                        Code = commodity.Code, PrintDescription = commodity.PrintDescription, MenuText = commodity.MenuText, CommodityTypeUdlvId = commodity.CommodityTypeUdlvId,
                        DefaultUomId = commodity.ScaleUomId, PriceUomId = commodity.ScaleUomId,
                        DefaultUom = commodity.ScaleUomId.HasValue ? context.UnitsOfMeasures.Where(u => u.Id == commodity.ScaleUomId.Value).Select(u => u.Code).FirstOrDefault() : null,
                        Taxable = commodity.Taxable, ForegroundColor = commodity.ForegroundColor, BackgroundColor = commodity.BackgroundColor, TextSize = commodity.TextSize,
                        LastModifiedDate = DateTime.Now
                    };
                    context.Inventories.Add(item);
                    context.MultiYardParentInventoryXLinks.Add(new MultiYardParentInventoryXLink { Id = Guid.NewGuid(), ParentId = group, InventoryId = item.Id, YardId = item.YardId, IsParentItem = item.IsParentItem });
                    // The item is tied back to its commodity at 100 percent for both commodity and
                    // cost.
                    context.InventoryCommodityXLinks.Add(new InventoryCommodityXLink { Id = Guid.NewGuid(), InventoryId = item.Id, CommodityId = commodity.Id, CommodityPercentage = 100, CostPercentage = 100 });
                }
                if (!request.BypassSave) context.SaveChanges();
                return new CopyCommodityToInventoryParentResponse { Success = true };
            });
        }

        public CreateChildInventoryFromParentResponse CreateChildInventoryFromParent(CreateChildInventoryFromParentRequest request)
        {
            return Run(request, context =>
            {
                foreach (var parentInformation in request.ParentInventoryList ?? new List<InventoryListInformation>())
                {
                    var parent = context.Inventories.FirstOrDefault(i => i.Id == parentInformation.Id);
                    if (parent == null) continue;
                    // ParentGenericInventoryChild returns the existing member for a yard when
                    // there is one, so repeating a yard or rerunning the call adds no duplicates.
                    // A null yard list adds nothing.
                    foreach (var yardId in request.YardIds ?? new List<Guid>()) ParentGenericInventoryChild(context, parent, yardId);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new CreateChildInventoryFromParentResponse { Success = true };
            });
        }

        public GetParentInventoryFromCommodityResponse GetParentInventoryFromCommodity(GetParentInventoryFromCommodityRequest request)
        {
            return Run(request, context =>
            {
                var list = new List<InventoryCommodityExtendedInformation>();
                foreach (var commodityInformation in request.Commodities ?? new List<CommodityListInformation>())
                {
                    var commodity = context.Commodities.FirstOrDefault(c => c.Id == commodityInformation.Id);
                    // A commodity that is not found adds no entry to the result.
                    if (commodity == null) continue;
                    // the inventory groups that commodities of the same commodity group already go to
                    var commodityIds = commodity.ParentId == Guid.Empty
                        ? new List<Guid> { commodity.Id }
                        : context.Commodities.Where(c => c.ParentId == commodity.ParentId).Select(c => c.Id).ToList();
                    // These are the inventory groups of items linked to any of those commodities.
                    // For example, if commodities C1 and C2 share a group and C2 is linked to an
                    // item in inventory group G, then asking for C1 still finds G.
                    var groups = context.InventoryCommodityXLinks.Where(x => commodityIds.Contains(x.CommodityId)).Select(x => x.Inventory.ParentId).Distinct().ToList();
                    var parents = context.Inventories.Where(i => i.IsParentItem && groups.Contains(i.ParentId)).ToList();
                    // An entry is added even when no groups are found, with an empty head list.
                    list.Add(new InventoryCommodityExtendedInformation { CommodityId = commodity.Id, RelatedParentInventoryList = InventoryRegionToList(context, parents, null, false) });
                }
                return new GetParentInventoryFromCommodityResponse { InventoryCommodityInfoList = list, Success = true };
            });
        }
        #endregion
    }
}
