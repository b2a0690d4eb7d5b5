/*
 * Handles back-office work on commodities: existence checks, searches and lists, reading and
 * saving a commodity with its tier pricing, rewards, inventory links and image, deleting one that
 * nothing uses, bulk price and display updates, price and tier imports, and making per-yard child
 * copies of parent commodities. Every public method passes Run a lambda over the data context, and
 * each writing method calls SaveChanges only when BypassSave is false. The CommodityRegion helpers
 * are shared. CommodityRegionQuery builds the common yard, disabled and parent filter.
 * CommodityRegionToList and CommodityRegionToInformation turn entities into list rows or full
 * contracts, and CommodityRegionCopyValues copies scalar properties by reflection. Price log rows
 * and import error rows are only added to the context, so they are saved together with the rest of
 * the changes.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Commodity
        /// <summary>
        /// True when any commodity has the id, whether disabled or not.
        /// </summary>
        public GetDoesCommodityExistResponse GetDoesCommodityExist(GetDoesCommodityExistRequest request)
        {
            return Run(request, context => new GetDoesCommodityExistResponse
            {
                Exists = context.Commodities.Any(c => c.Id == request.CommodityId),
                Success = true
            });
        }

        /// <summary>
        /// Applies the shared yard, disabled and parent filters, with IsParentChecked as the
        /// parents-only switch. It then adds a substring match on code, print description or menu
        /// text, and can keep only commodities with no inventory link.
        /// </summary>
        public SearchCommodityListResponse SearchCommodityList(SearchCommodityListRequest request)
        {
            return Run(request, context =>
            {
                // A null search text is treated as empty, and an empty text skips the match.
                var text = request.SearchText ?? string.Empty;
                var query = CommodityRegionQuery(context, request.YardList, request.IncludeDisabled, request.IsParentChecked);
                if (text.Length > 0) query = query.Where(c => c.Code.Contains(text) || c.PrintDescription.Contains(text) || c.MenuText.Contains(text));
                if (request.IsInventoryFilterOn) query = query.Where(c => !context.InventoryCommodityXLinks.Any(x => x.CommodityId == c.Id));
                return new SearchCommodityListResponse { Commodities = CommodityRegionToList(context, query.ToList()), Success = true };
            });
        }

        /// <summary>
        /// Returns up to MaxReturn distinct print descriptions, or 20 when MaxReturn is zero or
        /// less. They come from commodities in any yard, disabled ones included, whose code or
        /// print description starts with the text. An empty text matches every commodity.
        /// </summary>
        public AutoCompleteSuggestionsResponse GetCommodityAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                var max = request.MaxReturn > 0 ? request.MaxReturn : 20;
                var suggestions = context.Commodities.Where(c => c.Code.StartsWith(text) || c.PrintDescription.StartsWith(text))
                    .Select(c => c.PrintDescription).Distinct().OrderBy(d => d).Take(max).ToList();
                return new AutoCompleteSuggestionsResponse
                {
                    AutoCompleteSuggestionsList = suggestions.Select(s => new AutoCompleteSuggestionsInformation { Suggestion = s }).ToList(),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Applies the same filters as the search but without a text match, with
        /// ShowParentItemsOnly as the parents-only switch.
        /// </summary>
        public GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
        {
            return Run(request, context =>
            {
                var query = CommodityRegionQuery(context, request.YardList, request.IncludeDisabled, request.ShowParentItemsOnly);
                if (request.InventoryFilterOn) query = query.Where(c => !context.InventoryCommodityXLinks.Any(x => x.CommodityId == c.Id));
                return new GetCommodityListResponse { CommodityList = CommodityRegionToList(context, query.ToList()), Success = true };
            });
        }

        /// <summary>
        /// Returns enabled, non-parent commodities of the listed yards, or of every yard when the
        /// list is null or empty.
        /// </summary>
        public GetCommodityQuickListResponse GetCommodityQuickList(GetCommodityQuickListRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.YardList ?? new List<Guid>();
                var commodities = context.Commodities.Where(c => !c.IsDisabled && !c.IsParentItem && (yards.Count == 0 || yards.Contains(c.YardId))).ToList();
                return new GetCommodityQuickListResponse { CommodityList = CommodityRegionToList(context, commodities), Success = true };
            });
        }

        /// <summary>
        /// Builds the full contract for one commodity through CommodityRegionToInformation,
        /// including tiers, rewards, inventory links, image and usage count.
        /// </summary>
        public GetCommodityResponse GetCommodity(GetCommodityRequest request)
        {
            return Run(request, context =>
            {
                var commodity = context.Commodities.FirstOrDefault(c => c.Id == request.Id);
                if (commodity == null) return new GetCommodityResponse { FailureInformation = "Commodity not found" };
                return new GetCommodityResponse { Commodity = CommodityRegionToInformation(context, commodity), Success = true };
            });
        }

        /// <summary>
        /// Inserts or updates a commodity and replaces whichever child collections the request
        /// carries. A null PricingList, RewardList or InventoryInfo leaves the stored rows alone,
        /// while an empty one deletes them all. The image is updated in place or created, and a
        /// missing image leaves the stored one unchanged.
        /// </summary>
        public SaveCommodityResponse SaveCommodity(SaveCommodityRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Commodity;
                if (information == null) return new SaveCommodityResponse { FailureInformation = "No commodity to save" };
                // Codes must be unique within a yard, and a null code is compared as empty text.
                var code = information.Code ?? string.Empty;
                if (context.Commodities.Any(c => c.Id != information.Id && c.YardId == information.YardId && c.Code == code))
                    return new SaveCommodityResponse { FailureInformation = "The commodity code " + code + " is already used in this yard" };

                var commodity = context.Commodities.FirstOrDefault(c => c.Id == information.Id);
                if (commodity == null)
                {
                    // The new id is written into the request's contract, so the Information
                    // returned at the end carries the id the commodity was saved under.
                    if (information.Id == Guid.Empty) information.Id = Guid.NewGuid();
                    commodity = new Commodity { Id = information.Id };
                    context.Commodities.Add(commodity);
                }
                // Mapper copies the contract's values onto the entity; for a new commodity this
                // happens after its Id is set.
                Mapper.Map(information, commodity);
                commodity.LastModifiedDate = DateTime.Now;

                if (information.PricingList != null)
                {
                    // Tiers are replaced as a whole: the stored rows are removed, and each
                    // incoming tier is added again, keeping its id when it has one.
                    context.CommodityPricings.RemoveRange(context.CommodityPricings.Where(p => p.CommodityId == commodity.Id).ToList());
                    foreach (var pricing in information.PricingList)
                        context.CommodityPricings.Add(new CommodityPricing { Id = pricing.Id == Guid.Empty ? Guid.NewGuid() : pricing.Id, CommodityId = commodity.Id, ThresholdQuantity = pricing.ThresholdQuantity, AddPrice = pricing.AddPrice, TierPrice = pricing.TierPrice });
                }
                if (information.RewardList != null)
                {
                    context.CommodityRewards.RemoveRange(context.CommodityRewards.Where(r => r.CommodityId == commodity.Id).ToList());
                    // A reward row is kept only when it is marked as a reward or carries nonzero
                    // points. A row with IsReward false and 0 points is dropped.
                    foreach (var reward in information.RewardList.Where(r => r.IsReward || r.Points != 0))
                        context.CommodityRewards.Add(new CommodityReward { Id = reward.Id == Guid.Empty ? Guid.NewGuid() : reward.Id, CommodityId = commodity.Id, UomId = reward.UomId, Points = reward.Points, RewardLevel = reward.RewardLevel });
                }
                if (information.InventoryInfo != null)
                {
                    context.InventoryCommodityXLinks.RemoveRange(context.InventoryCommodityXLinks.Where(x => x.CommodityId == commodity.Id).ToList());
                    // Links with an empty inventory id are skipped.
                    foreach (var link in information.InventoryInfo.Where(l => l.InventoryId != Guid.Empty))
                        context.InventoryCommodityXLinks.Add(new InventoryCommodityXLink { Id = link.Id == Guid.Empty ? Guid.NewGuid() : link.Id, CommodityId = commodity.Id, InventoryId = link.InventoryId, CommodityPercentage = link.CommodityPercentage, CostPercentage = link.CostPercentage });
                }
                // The image is written only when both the image contract and its bytes are
                // present. DateCreated is set only when a new image row is made.
                if (information.Image != null && information.Image.Image != null)
                {
                    var image = context.CommodityImages.FirstOrDefault(i => i.CommodityId == commodity.Id);
                    if (image == null)
                    {
                        image = new CommodityImage { Id = Guid.NewGuid(), CommodityId = commodity.Id, DateCreated = DateTime.Now };
                        context.CommodityImages.Add(image);
                    }
                    image.Image = information.Image.Image;
                    image.Name = information.Image.Name;
                    image.Notes = information.Image.Notes;
                    image.LastModified = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCommodityResponse { Information = information, Success = true };
            });
        }

        /// <summary>
        /// Refuses when CommodityRegionCanDelete says no. Otherwise it removes the commodity's
        /// pricing, rewards, images, inventory links and price list values, then its multi-yard
        /// links, then the commodity itself.
        /// </summary>
        public DeleteCommodityResponse DeleteCommodity(DeleteCommodityRequest request)
        {
            return Run(request, context =>
            {
                var commodity = context.Commodities.FirstOrDefault(c => c.Id == request.Id);
                if (commodity == null) return new DeleteCommodityResponse { FailureInformation = "Commodity not found" };
                if (!CommodityRegionCanDelete(context, commodity.Id)) return new DeleteCommodityResponse { FailureInformation = "The commodity is in use and cannot be deleted" };
                context.CommodityPricings.RemoveRange(context.CommodityPricings.Where(p => p.CommodityId == commodity.Id).ToList());
                context.CommodityRewards.RemoveRange(context.CommodityRewards.Where(p => p.CommodityId == commodity.Id).ToList());
                context.CommodityImages.RemoveRange(context.CommodityImages.Where(p => p.CommodityId == commodity.Id).ToList());
                context.InventoryCommodityXLinks.RemoveRange(context.InventoryCommodityXLinks.Where(p => p.CommodityId == commodity.Id).ToList());
                context.PriceListValues.RemoveRange(context.PriceListValues.Where(p => p.CommodityId == commodity.Id).ToList());
                // Multi-yard links are matched on ItemId, the field that
                // CommodityRegionChildFromParent fills with the child's id.
                context.MultiYardParentItemXLinks.RemoveRange(context.MultiYardParentItemXLinks.Where(p => p.ItemId == commodity.Id).ToList());
                context.Commodities.Remove(commodity);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteCommodityResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns active units ordered by code, leaving out any whose code is in ExcludeItemCodes.
        /// A null list excludes nothing.
        /// </summary>
        public GetCommodityUnitListResponse GetCommodityUnitList(GetCommodityUnitListRequest request)
        {
            return Run(request, context =>
            {
                var excluded = request.ExcludeItemCodes ?? new List<string>();
                var units = context.UnitsOfMeasures.Where(u => u.IsActive && !excluded.Contains(u.Code)).OrderBy(u => u.Code).ToList();
                return new GetCommodityUnitListResponse
                {
                    CommodityUnits = units.Select(u => new CommodityUnitListInformation { Id = u.Id, Code = u.Code, Description = u.Description }).ToList(),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Gathers in one response the active values of seven user-defined list types, the enabled
        /// non-parent inventories, and the active units, sent twice as commodity units and reward
        /// units. It also returns the enabled yards, with their count in ActiveYardCount.
        /// </summary>
        public GetCommodityComboListsResponse GetCommodityComboLists(GetCommodityComboListsRequest request)
        {
            return Run(request, context =>
            {
                var units = context.UnitsOfMeasures.Where(u => u.IsActive).OrderBy(u => u.Code).ToList()
                    .Select(u => new CommodityUnitListInformation { Id = u.Id, Code = u.Code, Description = u.Description }).ToList();
                var yards = context.Yards.Where(y => !y.IsDisabled).OrderBy(y => y.Name).ToList();
                return new GetCommodityComboListsResponse
                {
                    CommodityFormPrintOptions = CommodityRegionListValues(context, UserDefinedType.CommodityPrintCode),
                    CommodityGovernmentMetalForms = CommodityRegionListValues(context, UserDefinedType.GovermentMetalForm),
                    CommodityGovernmentMetals = CommodityRegionListValues(context, UserDefinedType.GovernmentCommodityGroup),
                    CommodityGroups = CommodityRegionListValues(context, UserDefinedType.CommodityGroup),
                    CommodityQuantities = CommodityRegionListValues(context, UserDefinedType.SmallestQuanity),
                    CommodityTypes = CommodityRegionListValues(context, UserDefinedType.CommodityType),
                    PaymentTerms = CommodityRegionListValues(context, UserDefinedType.PayTerm),
                    CommodityInventoryOptions = context.Inventories.Where(i => !i.IsDisabled && !i.IsParentItem).OrderBy(i => i.PrintDescription).ToList()
                        .Select(i => new InventoryValueQuickInformation { Id = i.Id, InventoryName = i.PrintDescription, YardId = i.YardId }).ToList(),
                    CommodityUnits = units,
                    RewardsUnits = units,
                    YardList = yards.Select(CommodityRegionYard).ToList(),
                    ActiveYardCount = yards.Count,
                    Success = true
                };
            });
        }

        /// <summary>
        /// Sets the scale price, max price and both units on each listed commodity, skipping ids
        /// that match none. A price log row with the new values is added only when the scale price
        /// or scale unit changes.
        /// </summary>
        public SaveCommodityScalePriceResponse SaveCommodityScalePrice(SaveCommodityScalePriceRequest request)
        {
            return Run(request, context =>
            {
                foreach (var price in request.CommodityScalePrices ?? new List<CommodityScalePriceInformation>())
                {
                    var commodity = context.Commodities.FirstOrDefault(c => c.Id == price.Id);
                    if (commodity == null) continue;
                    // This comparison has to run before the assignments below, while the entity
                    // still holds the old price and unit.
                    if (commodity.ScalePrice != price.ScalePrice || commodity.ScaleUomId != price.UnitOfMeasureId)
                        CommodityRegionLogPrice(context, request, commodity.Id, price.ScalePrice, price.UnitOfMeasureId, CommodityPriceType.Commodity_Master);
                    commodity.ScalePrice = price.ScalePrice;
                    commodity.MaxPrice = price.MaxPrice;
                    commodity.ScaleUomId = price.UnitOfMeasureId;
                    commodity.MaxPriceUomId = price.MaxUnitId;
                    commodity.LastModifiedDate = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCommodityScalePriceResponse { Success = true };
            });
        }

        /// <summary>
        /// Reports CommodityRegionCanDelete's answer for the commodity id and changes nothing.
        /// </summary>
        public CanDeleteCommodityResponse CanDeleteCommodity(CanDeleteCommodityReqeust request)
        {
            return Run(null, context => new CanDeleteCommodityResponse { CanDelete = CommodityRegionCanDelete(context, request.CommodityId), Success = true });
        }

        /// <summary>
        /// For each listed parent that exists and each listed yard, makes sure the yard has a child
        /// copy of the parent. CommodityRegionChildFromParent returns an existing copy instead of
        /// adding a second one.
        /// </summary>
        public CreateChildCommoiditiesFromParentsResponse CreateChildCommoiditiesFromParents(CreateChildCommoiditiesFromParentsRequest request)
        {
            return Run(request, context =>
            {
                foreach (var parentInformation in request.ParentCommodityList ?? new List<CommodityListInformation>())
                {
                    var parent = context.Commodities.FirstOrDefault(c => c.Id == parentInformation.Id);
                    if (parent == null) continue;
                    foreach (var yard in request.YardList ?? new List<YardListInformation>())
                        CommodityRegionChildFromParent(context, parent, yard.Id);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new CreateChildCommoiditiesFromParentsResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns list rows for the given ids. Ids with no commodity are simply absent, and a null
        /// list gives an empty result.
        /// </summary>
        public RefreshCommodityListResponse RefreshCommodityList(RefreshCommoidtyListRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.CommodityIdList ?? new List<Guid>();
                return new RefreshCommodityListResponse { CommodityList = CommodityRegionToList(context, context.Commodities.Where(c => ids.Contains(c.Id)).ToList()), Success = true };
            });
        }

        /// <summary>
        /// Updates the colors, text size and menu text of each listed commodity, skipping unknown
        /// ids.
        /// </summary>
        public SaveCommodityDisplayResponse SaveCommodityDisplay(SaveCommodityDisplayRequest request)
        {
            return Run(request, context =>
            {
                foreach (var display in request.Commodity ?? new List<CommodityDisplayInformation>())
                {
                    var commodity = context.Commodities.FirstOrDefault(c => c.Id == display.Id);
                    if (commodity == null) continue;
                    commodity.ForegroundColor = display.ForegroundColor;
                    commodity.BackgroundColor = display.BackgroundColor;
                    commodity.TextSize = display.TextSize;
                    commodity.MenuText = display.MenuText;
                    commodity.LastModifiedDate = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCommodityDisplayResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns the commodities linked to one inventory through InventoryCommodityXLinks,
        /// disabled ones included.
        /// </summary>
        public GetCommodityListFromInventoryResponse GetCommodityListFromInventory(GetCommodityListFromInventoryRequest request)
        {
            return Run(request, context =>
            {
                var commodities = context.InventoryCommodityXLinks.Where(x => x.InventoryId == request.InventoryId).Select(x => x.Commodity).ToList();
                return new GetCommodityListFromInventoryResponse { CommodityList = CommodityRegionToList(context, commodities), Success = true };
            });
        }

        /// <summary>
        /// Returns enabled freight commodities of the listed yards, or of every yard when the list
        /// is null or empty.
        /// </summary>
        public GetFreightCommodityListResponse GetFreightCommodityList(GetFreightCommodityListRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.YardList ?? new List<Guid>();
                var commodities = context.Commodities.Where(c => c.IsFreight && !c.IsDisabled && (yards.Count == 0 || yards.Contains(c.YardId))).ToList();
                return new GetFreightCommodityListResponse { CommodityList = CommodityRegionToList(context, commodities), Success = true };
            });
        }

        /// <summary>
        /// Imports prices row by row. A row with no price list name updates the commodity's own
        /// scale and max price. A row with one creates or updates a value in that price list for
        /// the commodity's yard. Rows naming an unknown commodity, price list or unit go to the
        /// error table and are skipped, and the import carries on.
        /// </summary>
        public SaveCommodityListPricingResponse SaveCommodityListPricingImport(SaveCommodityListPricingRequest request)
        {
            return Run(request, context =>
            {
                // All units are loaded once, so each row's unit codes are matched in memory,
                // ignoring case.
                var units = context.UnitsOfMeasures.ToList();
                foreach (var price in request.PricingList ?? new List<ExportImportCommodityPriceInformation>())
                {
                    var commodity = context.Commodities.FirstOrDefault(c => c.Id == price.CommodityId);
                    if (commodity == null)
                    {
                        CommodityRegionImportError(context, request, "Commodity " + price.CommodityCode + " not found");
                        continue;
                    }
                    // An unmatched code gives null. For the commodity's own price, the stored unit
                    // is then kept; for a price list row, it is an error.
                    var unit = units.FirstOrDefault(u => string.Equals(u.Code, price.UnitOfMeasure, StringComparison.OrdinalIgnoreCase));
                    var maxUnit = units.FirstOrDefault(u => string.Equals(u.Code, price.MaxUnitOfMeasure, StringComparison.OrdinalIgnoreCase));
                    if (string.IsNullOrEmpty(price.PriceList))
                    {
                        commodity.ScalePrice = price.Price;
                        commodity.MaxPrice = price.MaxPrice;
                        if (unit != null) commodity.ScaleUomId = unit.Id;
                        if (maxUnit != null) commodity.MaxPriceUomId = maxUnit.Id;
                        commodity.LastModifiedDate = DateTime.Now;
                        // The log takes the commodity's scale unit after the update, which is
                        // still the old one when the row's unit code did not match.
                        CommodityRegionLogPrice(context, request, commodity.Id, price.Price, commodity.ScaleUomId, CommodityPriceType.Import_List);
                        continue;
                    }
                    var priceList = context.PriceLists.FirstOrDefault(p => p.Name == price.PriceList && p.YardId == commodity.YardId);
                    if (priceList == null || unit == null)
                    {
                        CommodityRegionImportError(context, request, "Price list " + price.PriceList + " or unit " + price.UnitOfMeasure + " not found for " + price.CommodityCode);
                        continue;
                    }
                    // A stored value is reused only when the row carries its id and that id is
                    // found. Otherwise a new value with the = operator and the row's ticket
                    // description is added.
                    var value = price.PriceListValueId.HasValue ? context.PriceListValues.FirstOrDefault(v => v.Id == price.PriceListValueId.Value) : null;
                    if (value == null)
                    {
                        value = new PriceListValue { Id = Guid.NewGuid(), CommodityId = commodity.Id, PriceListId = priceList.Id, Operator = "=", Description = price.TicketDescription };
                        context.PriceListValues.Add(value);
                    }
                    value.Amount = price.Price;
                    value.UnitOfMeasureId = unit.Id;
                    value.NoExpiration = price.IsPerpetual;
                    // Missing dates default to today and to the latest date DateTime can hold, so
                    // an undated row takes effect today and has no practical end.
                    value.BeginDate = price.BeginDate ?? DateTime.Today;
                    value.EndDate = price.EndDate ?? DateTime.MaxValue.Date;
                    CommodityRegionLogPrice(context, request, commodity.Id, price.Price, unit.Id, CommodityPriceType.Price_List);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCommodityListPricingResponse { Success = true };
            });
        }

        /// <summary>
        /// Updates or adds one tier per row. The tier is found by its own id, or else by commodity
        /// and a threshold equal to MinWeight, and a new tier is made when neither matches. Rows
        /// for unknown commodities go to the error table.
        /// </summary>
        public SaveCommodityTierPricingResponse SaveCommodityTierPricingImport(SaveCommodityTierPricingRequest request)
        {
            return Run(request, context =>
            {
                foreach (var tier in request.TierPricing ?? new List<ExportImportCommodityTierPriceInformation>())
                {
                    if (!context.Commodities.Any(c => c.Id == tier.CommodityId))
                    {
                        CommodityRegionImportError(context, request, "Commodity " + tier.CommodityCode + " not found");
                        continue;
                    }
                    var pricing = context.CommodityPricings.FirstOrDefault(p => p.Id == tier.CommodityPriceId)
                                  ?? context.CommodityPricings.FirstOrDefault(p => p.CommodityId == tier.CommodityId && p.ThresholdQuantity == tier.MinWeight);
                    if (pricing == null)
                    {
                        pricing = new CommodityPricing { Id = Guid.NewGuid(), CommodityId = tier.CommodityId };
                        context.CommodityPricings.Add(pricing);
                    }
                    pricing.ThresholdQuantity = tier.MinWeight;
                    pricing.TierPrice = tier.Price;
                    pricing.AddPrice = tier.Plus;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCommodityTierPricingResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns one full contract per commodity found. Ids with no commodity are left out, and a
        /// null list gives an empty result.
        /// </summary>
        public GetCommodityListByIdsResponse GetCommodityListByIds(GetCommodityListByIdsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.CommodityIds ?? new List<Guid>();
                var commodities = context.Commodities.Where(c => ids.Contains(c.Id)).ToList();
                return new GetCommodityListByIdsResponse { CommoditiesInformation = commodities.Select(c => CommodityRegionToInformation(context, c)).ToList(), Success = true };
            });
        }

        /// <summary>
        /// The commodity's yard id is read first, and the yard is then looked up from it. An
        /// unknown commodity, or a yard id with no yard, gives the not-found failure.
        /// </summary>
        public GetCommodityYardResponse GetCommodityYard(GetCommodityYardRequest request)
        {
            return Run(request, context =>
            {
                var yard = context.Commodities.Where(c => c.Id == request.CommodityId).Select(c => c.YardId).ToList()
                    .Select(id => context.Yards.FirstOrDefault(y => y.Id == id)).FirstOrDefault();
                if (yard == null) return new GetCommodityYardResponse { FailureInformation = "Commodity not found" };
                return new GetCommodityYardResponse { YardListInformation = CommodityRegionYard(yard), Success = true };
            });
        }

        /// <summary>
        /// Returns closed, unvoided tickets ordered by ticket number. The customer's account list
        /// value must be in AccountIdList, so an empty or null list returns no tickets, unlike the
        /// yard list, where empty means every yard. When a currency is given, tickets in that
        /// currency or with no currency are kept.
        /// </summary>
        public GetClosedTicketsByAccountTypeResponse GetClosedTicketsByAccountType(GetClosedTicketsByAccountTypeRequest request)
        {
            return Run(request, context =>
            {
                var accounts = request.AccountIdList ?? new List<Guid>();
                var yards = request.YardIdList ?? new List<Guid>();
                // Only the end is moved to the next midnight, so all of EndDate's day counts,
                // while StartDate is compared with its time of day.
                var end = request.EndDate.Date.AddDays(1);
                var tickets = context.TicketHeads.Where(t => t.DateClosed != null && t.VoidedDate == null
                        && t.DateClosed >= request.StartDate && t.DateClosed < end
                        && (yards.Count == 0 || yards.Contains(t.YardId))
                        && accounts.Contains(t.Customer.AccountUdlvId.Value)
                        && (request.CurrencyId == null || t.CurrencyId == null || t.CurrencyId == request.CurrencyId))
                    .OrderBy(t => t.TicketNumber).ToList();
                var list = tickets.Select(t =>
                {
                    var information = new TicketInformation();
                    // Each ticket's scalar values are copied by reflection into a new
                    // TicketInformation, without following navigation properties.
                    CommodityRegionCopyValues(t, information);
                    return information;
                }).ToList();
                return new GetClosedTicketsByAccountTypeResponse { TicketInformationList = list, Success = true };
            });
        }

        /// <summary>
        /// Builds one list row for a commodity with the same helper the lists use.
        /// </summary>
        public GetCommodityQuickInformationResponse GetCommodityQuickInformation(GetCommodityQuickInformationRequest request)
        {
            return Run(request, context =>
            {
                var commodity = context.Commodities.FirstOrDefault(c => c.Id == request.CommodityId);
                if (commodity == null) return new GetCommodityQuickInformationResponse { FailureInformation = "Commodity not found" };
                return new GetCommodityQuickInformationResponse { Commodity = CommodityRegionToList(context, new List<Commodity> { commodity }).First(), Success = true };
            });
        }

        /// <summary>
        /// Pages through commodities of the listed yards, ordered by print description. Disabled
        /// commodities can be included, the result can be limited to parents, and a code or
        /// description search can be applied when IsBySearchTerm is set.
        /// </summary>
        public GetCommodityCollectionResponse GetCommodityCollection(GetCommodityCollectionRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.YardIdCollection ?? new List<Guid>();
                var term = request.SearchTerm ?? string.Empty;
                var query = context.Commodities.Where(c => (yards.Count == 0 || yards.Contains(c.YardId))
                    && (request.IncludeDisabled || !c.IsDisabled) && (!request.OnlyParentCommodities || c.IsParentItem));
                if (request.IsBySearchTerm && term.Length > 0) query = query.Where(c => c.Code.Contains(term) || c.PrintDescription.Contains(term));
                var total = query.Count();
                // A Take of zero or less puts every match on one page. Math.Max keeps take at 1 or
                // more, so with no matches TotalPages is (0 + 1 - 1) / 1 = 0, with no division by
                // zero.
                var take = request.Take > 0 ? request.Take : Math.Max(total, 1);
                var page = request.Page > 0 ? request.Page : 1;
                // Page 3 with take 25 skips 50 rows, and a page of zero or less is read as page 1.
                var commodities = query.OrderBy(c => c.PrintDescription).Skip((page - 1) * take).Take(take).ToList();
                var list = CommodityRegionToList(context, commodities);
                var collection = list.Select(c =>
                {
                    var basic = new BasicCommodityInformation();
                    Mapper.Map(c, basic);
                    // Each mapped row is matched back to its entity by id, so TypeId, GroupUdlvId
                    // and IsTaxable come straight from the entity.
                    var commodity = commodities.First(m => m.Id == c.Id);
                    basic.TypeId = commodity.CommodityTypeUdlvId;
                    basic.GroupUdlvId = commodity.CommodityGroupUdlvId;
                    basic.IsTaxable = commodity.Taxable;
                    return basic;
                }).ToList();
                // TotalPages rounds up: 51 matches at 25 a page give 3 pages. An empty PaginatedId
                // is replaced by a new Guid; otherwise the caller's id is sent back.
                return new GetCommodityCollectionResponse
                {
                    Collection = collection,
                    Page = page,
                    TotalPages = (total + take - 1) / take,
                    PaginatedId = request.PaginatedId == Guid.Empty ? Guid.NewGuid() : request.PaginatedId,
                    Success = true
                };
            });
        }

        /// <summary>
        /// True when the yard has at least one enabled freight commodity.
        /// </summary>
        public GetHasFreightCommodityResponse GetHasFreightCommodity(GetHasFreightCommodityRequest request)
        {
            return Run(request, context => new GetHasFreightCommodityResponse
            {
                HasFreightCommodity = context.Commodities.Any(c => c.YardId == request.YardId && c.IsFreight && !c.IsDisabled),
                Success = true
            });
        }

        /// <summary>
        /// The shared filter: a null or empty yard list means every yard, includeDisabled false
        /// drops disabled commodities, and parentsOnly true keeps only parent items.
        /// </summary>
        private static IQueryable<Commodity> CommodityRegionQuery(FenlaRaEntities context, List<YardListInformation> yardList, bool includeDisabled, bool parentsOnly)
        {
            var yards = (yardList ?? new List<YardListInformation>()).Select(y => y.Id).ToList();
            return context.Commodities.Where(c => (yards.Count == 0 || yards.Contains(c.YardId)) && (includeDisabled || !c.IsDisabled) && (!parentsOnly || c.IsParentItem));
        }

        /// <summary>
        /// Builds list rows ordered by print description. Units and yards are loaded whole into
        /// id-to-text dictionaries, and type texts only for the types these commodities use, so
        /// each row's names are dictionary lookups rather than queries. Name and YardName both
        /// receive the yard's name.
        /// </summary>
        private static List<CommodityListInformation> CommodityRegionToList(FenlaRaEntities context, List<Commodity> commodities)
        {
            var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id, u => u.Code);
            var yards = context.Yards.ToList().ToDictionary(y => y.Id, y => y.Name);
            var typeIds = commodities.Select(c => c.CommodityTypeUdlvId).Distinct().ToList();
            var types = context.UserDefinedListValues.Where(v => typeIds.Contains(v.Id)).ToList().ToDictionary(v => v.Id, v => v.CodeValue);
            return commodities.OrderBy(c => c.PrintDescription).Select(c => new CommodityListInformation
            {
                Id = c.Id,
                Code = c.Code,
                PrintDescription = c.PrintDescription,
                Name = CommodityRegionLookup(yards, c.YardId),
                MenuText = c.MenuText,
                ScalePrice = c.ScalePrice,
                UnitOfMeasureId = c.ScaleUomId,
                UnitOfMeasure = CommodityRegionLookup(units, c.ScaleUomId),
                MaxPrice = c.MaxPrice,
                MaxUnitId = c.MaxPriceUomId,
                MaxUnit = CommodityRegionLookup(units, c.MaxPriceUomId),
                Type = CommodityRegionLookup(types, c.CommodityTypeUdlvId),
                Shrink = c.Shrink,
                IsDisabled = c.IsDisabled,
                ForegroundColor = c.ForegroundColor,
                BackgroundColor = c.BackgroundColor,
                TextSize = c.TextSize,
                IsParentItem = c.IsParentItem,
                ParentId = c.ParentId,
                YardId = c.YardId,
                YardName = CommodityRegionLookup(yards, c.YardId),
                IsReward = c.IsReward,
                CommodityGroupUdlvId = c.CommodityGroupUdlvId
            }).ToList();
        }

        /// <summary>
        /// Starts from a reflection copy of the commodity's scalar values. It then adds the unit
        /// codes, the type and group texts from GeneralLedgerCode, the yard name, and the count of
        /// ticket items using the commodity. Tiers by threshold, rewards by level, inventory links
        /// and any image are added last.
        /// </summary>
        private static CommodityInformation CommodityRegionToInformation(FenlaRaEntities context, Commodity commodity)
        {
            var information = new CommodityInformation();
            CommodityRegionCopyValues(commodity, information);
            var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id, u => u.Code);
            information.ScaleUnitOfMeasure = CommodityRegionLookup(units, commodity.ScaleUomId);
            information.MaxPriceUnitOfMeasure = CommodityRegionLookup(units, commodity.MaxPriceUomId);
            information.CommodityType = GeneralLedgerCode(context, commodity.CommodityTypeUdlvId);
            information.Group = GeneralLedgerCode(context, commodity.CommodityGroupUdlvId);
            information.YardName = context.Yards.Where(y => y.Id == commodity.YardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty;
            information.NumberOfUsages = context.TicketItems.Count(t => t.CommodityId == commodity.Id);
            information.PricingList = context.CommodityPricings.Where(p => p.CommodityId == commodity.Id).OrderBy(p => p.ThresholdQuantity).ToList()
                .Select(p => new CommodityPricingInformation { Id = p.Id, CommodityId = p.CommodityId, ThresholdQuantity = p.ThresholdQuantity, AddPrice = p.AddPrice, TierPrice = p.TierPrice }).ToList();
            information.RewardList = context.CommodityRewards.Where(r => r.CommodityId == commodity.Id).OrderBy(r => r.RewardLevel).ToList()
                .Select(r => new CommodityRewardInformation { Id = r.Id, CommodityId = r.CommodityId, Points = r.Points, UomId = r.UomId, RewardLevel = r.RewardLevel, IsReward = true, RewardsUnitOfMeasure = CommodityRegionLookup(units, r.UomId) }).ToList();
            information.InventoryInfo = context.InventoryCommodityXLinks.Where(x => x.CommodityId == commodity.Id).ToList()
                .Select(x => new InventoryCommodityInformation { Id = x.Id, CommodityId = x.CommodityId, InventoryId = x.InventoryId, CommodityPercentage = x.CommodityPercentage, CostPercentage = x.CostPercentage }).ToList();
            var image = context.CommodityImages.FirstOrDefault(i => i.CommodityId == commodity.Id);
            if (image != null) information.Image = new CommodityImageInformation { Id = image.Id, CommodityId = image.CommodityId, Image = image.Image, DateCreated = image.DateCreated, LastModified = image.LastModified, Name = image.Name, Notes = image.Notes };
            return information;
        }

        /// <summary>
        /// The text that a lookup of names or codes (units, yards, list values, items) keeps for the id, else an empty text.
        /// </summary>
        private static string CommodityRegionLookup(Dictionary<Guid, string> texts, Guid? id)
        {
            // A null id, or one missing from the dictionary, gives an empty text.
            return id.HasValue && texts.ContainsKey(id.Value) ? texts[id.Value] : string.Empty;
        }

        /// <summary>
        /// A commodity can be deleted only when no ticket item uses it and no other commodity names
        /// it as parent. A commodity naming itself as its own parent does not block deletion.
        /// </summary>
        private static bool CommodityRegionCanDelete(FenlaRaEntities context, Guid commodityId)
        {
            return !context.TicketItems.Any(t => t.CommodityId == commodityId)
                   && !context.Commodities.Any(c => c.ParentId == commodityId && c.Id != commodityId);
        }

        /// <summary>
        /// The active values of the user-defined list of the given type (the list's CodeMastEnum, else its CodeMast, names the type).
        /// </summary>
        private static List<UserDefinedListValueQuickInformation> CommodityRegionListValues(FenlaRaEntities context, UserDefinedType type)
        {
            var listName = type.ToString();
            // The enum name is also tried with a space between each lower-case letter and the
            // capital after it, so CommodityGroup also matches a list named Commodity Group.
            var spaced = System.Text.RegularExpressions.Regex.Replace(listName, "([a-z])([A-Z])", "$1 $2");
            return context.UserDefinedListValues
                .Where(v => !v.IsDisabled && (v.UserDefinedList.CodeMastEnum == listName || v.UserDefinedList.CodeMast == listName || v.UserDefinedList.CodeMast == spaced))
                .OrderBy(v => v.CodeValue).ToList()
                .Select(v => new UserDefinedListValueQuickInformation { Id = v.Id, CodeValue = v.CodeValue, ReportDescription = v.ReportDescription }).ToList();
        }

        private static YardListInformation CommodityRegionYard(Yard yard)
        {
            return new YardListInformation { Id = yard.Id, Name = yard.Name, IsDisabled = yard.IsDisabled, City = yard.City, State = yard.State, Zip = yard.Zip, Phone = yard.Phone, Latitude = yard.Latitude, Longitude = yard.Longitude };
        }

        /// <summary>
        /// Adds a price log row, without saving, for the user that InventoryRegionUser finds on the
        /// request; when that is Guid.Empty, nothing is logged. ReferenceId repeats the commodity
        /// id, and the unit code is stored as text, empty when there is no unit.
        /// </summary>
        private static void CommodityRegionLogPrice(FenlaRaEntities context, BaseRequest request, Guid commodityId, decimal price, Guid? unitId, CommodityPriceType type)
        {
            var userId = InventoryRegionUser(request);
            if (userId == Guid.Empty) return;
            var unit = unitId.HasValue ? context.UnitsOfMeasures.FirstOrDefault(u => u.Id == unitId.Value) : null;
            context.CommodityPriceLogs.Add(new CommodityPriceLog
            {
                Id = Guid.NewGuid(), CommodityId = commodityId, UserId = userId, ReferenceId = commodityId, UnitOfMeasureId = unitId,
                CommodityPriceType = (int)type, Price = price, UnitOfMeasure = unit != null ? unit.Code : string.Empty, EntryDate = DateTime.Now
            });
        }

        private static void CommodityRegionImportError(FenlaRaEntities context, BaseRequest request, string message)
        {
            // The row carries the request's machine name and a fixed import source, and is saved
            // with the rest of the import, so BypassSave holds it back too.
            context.ErrorTables.Add(new ErrorTable { Id = Guid.NewGuid(), ComputerName = request.MachineName, ImportSource = "Commodity pricing import", ErrorDate = DateTime.Now, ErrorMessage = message, IsCleared = false });
        }

        /// <summary>
        /// Copies the column values of an entity to the like-named properties of another object (an entity or a contract), leaving the
        /// navigation properties alone so that none is loaded or shared.
        /// </summary>
        private static void CommodityRegionCopyValues(object source, object target)
        {
            foreach (var property in source.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                // Only primitives, enums, strings, decimals, Guids, DateTimes and byte arrays,
                // nullable or not, are copied; any other property type is skipped.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(byte[]))
                {
                    // Target properties are found by name, and a missing or read-only one is
                    // skipped.
                    var targetProperty = target.GetType().GetProperty(property.Name);
                    if (targetProperty == null || !targetProperty.CanWrite) continue;
                    var value = property.GetValue(source, null);
                    // A value is set when the target type accepts the source type, or when the
                    // value is non-null and both share an underlying type, so a non-null int? is
                    // copied into an int. A null bound for a non-nullable target is skipped, and
                    // the target keeps its old value.
                    if (targetProperty.PropertyType.IsAssignableFrom(property.PropertyType)
                        || (value != null && (Nullable.GetUnderlyingType(targetProperty.PropertyType) ?? targetProperty.PropertyType) == type))
                        targetProperty.SetValue(target, value, null);
                }
            }
        }

        /// <summary>
        /// Returns the commodity already in the yard under the parent's group, or else adds a copy
        /// of the parent there. The group is the parent's own ParentId when that is set, so copying
        /// a child whose ParentId is P to yard Y looks for, and creates, a commodity with ParentId
        /// P in Y.
        /// </summary>
        private static Commodity CommodityRegionChildFromParent(FenlaRaEntities context, Commodity parent, Guid yardId)
        {
            var group = parent.ParentId != Guid.Empty ? parent.ParentId : parent.Id;
            var existing = context.Commodities.FirstOrDefault(c => c.ParentId == group && c.YardId == yardId);
            if (existing != null) return existing;
            var child = new Commodity();
            CommodityRegionCopyValues(parent, child);
            // After the scalar copy, the id, yard, parent and parent flag are overwritten, so the
            // copy becomes a new non-parent row of the group in the target yard. Every other
            // value, code and prices included, matches the source.
            child.Id = Guid.NewGuid();
            child.YardId = yardId;
            child.ParentId = group;
            child.IsParentItem = false;
            child.LastModifiedDate = DateTime.Now;
            context.Commodities.Add(child);
            // A multi-yard link row ties the new child to the group and yard, and is saved
            // together with the child.
            context.MultiYardParentItemXLinks.Add(new MultiYardParentItemXLink { Id = Guid.NewGuid(), ParentId = group, ItemId = child.Id, YardId = yardId, IsParentItem = false });
            return child;
        }
        #endregion
    }
}
