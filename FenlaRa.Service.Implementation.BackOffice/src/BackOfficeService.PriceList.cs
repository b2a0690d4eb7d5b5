/*
 * Maintains special price lists and their values, works out the price a customer gets for a
 * commodity, and builds export rows of scale, tier and special prices; it also reads and clears an
 * import/export error log. The private PriceListRegion helpers are shared. SaveValue upserts one
 * value, and Calculate turns a value's operator and amount into a price against the commodity
 * scale price. CustomerValues collects a customer's valid buy-side values in list ranking order,
 * and Best prefers a special price over a tier over the scale price. Writes commit with
 * SaveChanges unless BypassSave is set.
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
        #region PriceList
        /// <summary>
        /// Upserts the list, then makes its stored values match the request: values not sent are
        /// removed and those sent are upserted.
        /// </summary>
        public SavePriceListItemResponse SavePriceListItem(SavePriceListItemRequest request)
        {
            return Run(request, context =>
            {
                var information = request.PriceList;
                if (information == null) return new SavePriceListItemResponse { FailureInformation = "No price list to save" };
                if (string.IsNullOrWhiteSpace(information.Name)) return new SavePriceListItemResponse { FailureInformation = "The price list needs a name" };
                // Names need only be unique within a yard, the list itself excluded, so the same
                // name may exist in another yard.
                if (context.PriceLists.Any(p => p.Id != information.Id && p.YardId == information.YardId && p.Name == information.Name))
                    return new SavePriceListItemResponse { FailureInformation = "The price list " + information.Name + " already exists in this yard" };
                var list = context.PriceLists.FirstOrDefault(p => p.Id == information.Id);
                if (list == null)
                {
                    // A new Id is written back into the request's PriceList information.
                    if (information.Id == Guid.Empty) information.Id = Guid.NewGuid();
                    list = new PriceList { Id = information.Id };
                    context.PriceLists.Add(list);
                }
                list.Name = information.Name;
                list.Description = information.Description;
                list.IsPopUpPrice = information.IsPopUpPrice;
                list.YardId = information.YardId;
                // A null value list counts as empty, which removes every stored value of this
                // list.
                var values = request.PriceListValue ?? new List<SpecialPriceListValueInformation>();
                var keep = values.Select(v => v.Id).ToList();
                // Values sent with new ids are not stored yet, so the removal only touches stored
                // values left out of the request.
                context.PriceListValues.RemoveRange(context.PriceListValues.Where(v => v.PriceListId == list.Id && !keep.Contains(v.Id)).ToList());
                foreach (var value in values)
                {
                    // Every sent value is tied to this list, whatever PriceListId it carried.
                    value.PriceListId = list.Id;
                    PriceListRegionSaveValue(context, value);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SavePriceListItemResponse { Success = true };
            });
        }

        /// <summary>
        /// Saves values grouped by commodity across lists: for each commodity in the request, its
        /// stored values that were not sent are removed from every price list, then each sent value
        /// is upserted.
        /// </summary>
        public SavePriceListItemsForCommodityResponse SavePriceListItemsForCommodity(SavePriceListItemsForCommodityRequest request)
        {
            return Run(request, context =>
            {
                var values = request.PriceListValues ?? new List<SpecialPriceListValueInformation>();
                // Only commodities present in the request are affected; an empty or null request
                // removes nothing.
                var commodityIds = values.Select(v => v.CommodityId).Distinct().ToList();
                var keep = values.Select(v => v.Id).ToList();
                context.PriceListValues.RemoveRange(context.PriceListValues.Where(v => commodityIds.Contains(v.CommodityId) && !keep.Contains(v.Id)).ToList());
                foreach (var value in values)
                {
                    // A value naming an unknown list ends the method with a failure before
                    // SaveChanges; the removals and the values upserted earlier stay only in the
                    // context.
                    if (!context.PriceLists.Any(p => p.Id == value.PriceListId)) return new SavePriceListItemsForCommodityResponse { FailureInformation = "Price list not found" };
                    PriceListRegionSaveValue(context, value);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SavePriceListItemsForCommodityResponse { Success = true };
            });
        }

        public GetPriceListItemResponse GetPriceListItem(GetPriceListItemRequest request)
        {
            return Run(request, context =>
            {
                var list = context.PriceLists.FirstOrDefault(p => p.Id == request.Id);
                if (list == null) return new GetPriceListItemResponse { FailureInformation = "Price list not found" };
                // Customers are those linked to the list through CustomerPriceLists, whatever
                // their special price type.
                var information = PriceListRegionToInformation(context, list);
                var customers = context.CustomerPriceLists.Where(c => c.PriceListId == list.Id).Select(c => c.Customer).ToList();
                return new GetPriceListItemResponse
                {
                    PriceList = information,
                    PriceListValue = information.Values,
                    CustomerInfo = customers.Select(c =>
                    {
                        var customer = new CustomerListInformation();
                        CommodityRegionCopyValues(c, customer);
                        return customer;
                    }).ToList(),
                    Success = true
                };
            });
        }

        public GetSpecialPriceListResponse GetSpecialPriceList(GetSpecialPriceListRequest request)
        {
            return Run(request, context =>
            {
                // A null YardId returns the lists of every yard, ordered by name; each list is
                // converted with its own value query.
                var lists = context.PriceLists.Where(p => request.YardId == null || p.YardId == request.YardId.Value).OrderBy(p => p.Name).ToList();
                return new GetSpecialPriceListResponse { PriceList = lists.Select(l => PriceListRegionToInformation(context, l)).ToList(), Success = true };
            });
        }

        public DeletePriceListResponse DeletePriceList(DeletePriceListRequest request)
        {
            return Run(request, context =>
            {
                var list = context.PriceLists.FirstOrDefault(p => p.Id == request.Id);
                if (list == null) return new DeletePriceListResponse { FailureInformation = "Price list not found" };
                // The list's values and customer links are removed together with it.
                context.PriceListValues.RemoveRange(context.PriceListValues.Where(v => v.PriceListId == list.Id).ToList());
                context.CustomerPriceLists.RemoveRange(context.CustomerPriceLists.Where(c => c.PriceListId == list.Id).ToList());
                context.PriceLists.Remove(list);
                if (!request.BypassSave) context.SaveChanges();
                return new DeletePriceListResponse { Success = true };
            });
        }

        public GetCommodityPriceResponse GetCommodityPrice(GetCommodityPriceRequest request)
        {
            return Run(request, context =>
            {
                var commodity = context.Commodities.FirstOrDefault(c => c.Id == request.CommodityId);
                if (commodity == null) return new GetCommodityPriceResponse { FailureInformation = "Commodity not found" };
                // The price is chosen for the current time; only its name, amount and unit reach
                // the response, not its type or description.
                var price = PriceListRegionBest(context, commodity, request.CustomerId, request.NetWeight, DateTime.Now);
                return new GetCommodityPriceResponse
                {
                    SpecialPrice = new CommoditySpecialPriceInformation { Name = price.ListName, Amount = price.Amount, UomId = price.UnitOfMeasureId, Uom = price.Uom },
                    Success = true
                };
            });
        }

        public GetPriceHistoryResponse GetPriceHistory(GetPriceHistoryRequest request)
        {
            return Run(request, context =>
            {
                // History covers closed, unvoided tickets of this customer and commodity other
                // than the current one, skips void items and runs newest first; the closed-date
                // filter is what lets DateClosed.Value be read below.
                var items = context.TicketItems.Where(t => t.CommodityId == request.CommodityId && t.TicketHead.CustomerId == request.CustomerId && t.TicketHeadId != request.CurrentTicketId
                        && t.TicketHead.DateClosed != null && t.TicketHead.VoidedDate == null && t.TicketItemStatus != (int)TicketItemStatus.Void)
                    .OrderByDescending(t => t.TicketHead.DateClosed).Select(t => new { t.TicketHead.DateClosed, t.Price, t.NetWeight, t.UnitOfMeasure }).ToList();
                return new GetPriceHistoryResponse
                {
                    PriceHistory = items.Select(i => new PriceHistoryListInformation { DateClosed = i.DateClosed.Value, Price = i.Price, NetWeight = i.NetWeight, UnitOfMeasure = i.UnitOfMeasure }).ToList(),
                    Success = true
                };
            });
        }

        public GetPricingListResponse GetPricingList(GetPricingListRequest request)
        {
            return Run(request, context =>
            {
                var commodity = context.Commodities.FirstOrDefault(c => c.Id == request.CommodityId);
                if (commodity == null) return new GetPricingListResponse { FailureInformation = "Commodity not found" };
                // Units are loaded once into a dictionary keyed by id so every row can name its
                // unit without another query.
                var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id);
                // A missing or unknown unit id gives an empty code instead of a lookup failure.
                Func<Guid?, string> code = id => id.HasValue && units.ContainsKey(id.Value) ? units[id.Value].Code : string.Empty;
                // The list starts with the scale price, then the tiers by rising threshold, then
                // the customer's valid buy-side special values in ranking order.
                var prices = new List<PriceListInformation>
                {
                    new PriceListInformation { ListName = "Scale", Description = commodity.PrintDescription, PriceType = (int)PriceType.Scale, Amount = commodity.ScalePrice, UnitOfMeasureId = commodity.ScaleUomId ?? Guid.Empty, Uom = code(commodity.ScaleUomId) }
                };
                // A tier shows as its threshold followed by "+", e.g. "500+"; a tier with an add
                // price shows the scale price plus that add price.
                prices.AddRange(context.CommodityPricings.Where(p => p.CommodityId == commodity.Id).OrderBy(p => p.ThresholdQuantity).ToList().Select(p => new PriceListInformation
                {
                    ListName = "Tier", Description = p.ThresholdQuantity + "+", PriceType = (int)PriceType.Tier, Amount = PriceListRegionTierAmount(commodity, p),
                    UnitOfMeasureId = commodity.ScaleUomId ?? Guid.Empty, Uom = code(commodity.ScaleUomId)
                }));
                // Special values are checked for validity at the current time, and their amounts
                // are worked out against the scale price.
                prices.AddRange(PriceListRegionCustomerValues(context, commodity.Id, request.CustomerId, DateTime.Now).Select(v => new PriceListInformation
                {
                    ListName = v.PriceList.Name, Description = v.Description, PriceType = (int)PriceType.PriceList, Amount = PriceListRegionCalculate(v.Operator, v.Amount, commodity.ScalePrice),
                    UnitOfMeasureId = v.UnitOfMeasureId, Uom = code(v.UnitOfMeasureId)
                }));
                var maxUnit = commodity.MaxPriceUomId.HasValue && units.ContainsKey(commodity.MaxPriceUomId.Value) ? units[commodity.MaxPriceUomId.Value] : null;
                // Pounds per max price unit prefers UserLbConv, then NtepLbConv, each only when
                // positive, else 1; e.g. MaxPrice 200 per a 2000 lb unit gives MaxPriceInLb 0.1,
                // and HasMaxPrice is set only for a MaxPrice above 0.
                var pounds = maxUnit == null ? 1m : maxUnit.UserLbConv > 0 ? maxUnit.UserLbConv : maxUnit.NtepLbConv > 0 ? maxUnit.NtepLbConv : 1m;
                return new GetPricingListResponse
                {
                    CommodityName = commodity.PrintDescription,
                    PriceList = prices,
                    HasMaxPrice = commodity.MaxPrice > 0,
                    MaxPriceInLb = commodity.MaxPrice / pounds,
                    Success = true
                };
            });
        }

        /// <summary>
        /// Export rows of one list's values; values whose commodity is missing are dropped by
        /// PriceListRegionExport.
        /// </summary>
        public GetCommoditiesForOnePriceListResponse GetCommoditiesForOnePriceList(GetCommoditiesForOnePriceListRequest request)
        {
            return Run(request, context => new GetCommoditiesForOnePriceListResponse
            {
                CommoditiesForOnePriceList = PriceListRegionExport(context, context.PriceListValues.Where(v => v.PriceListId == request.PriceListId).ToList()),
                Success = true
            });
        }

        public GetAllCommoditiesAndPriceResponse GetAllCommoditiesAndPrice(GetAllCommoditiesAndPriceRequest request)
        {
            return Run(request, context =>
            {
                var all = PriceListRegionScaleExport(context, request.YardId);
                // Special rows are filtered by the yard of their commodity, and disabled
                // commodities are not left out here as they are for the scale rows.
                all.AddRange(PriceListRegionExport(context, context.PriceListValues.Where(v => request.YardId == null || v.Commodity.YardId == request.YardId.Value).ToList()));
                // Sorting by code and then list name puts each commodity's scale row, whose list
                // name is empty, ahead of its special rows.
                return new GetAllCommoditiesAndPriceResponse { AllCommoditiesAndPrice = all.OrderBy(p => p.CommodityCode).ThenBy(p => p.PriceList).ToList(), Success = true };
            });
        }

        public GetCommoditiesForScalePriceOnlyResponse GetCommoditiesForScalePriceOnly(GetCommoditiesForScalePriceOnlyRequest request)
        {
            // Scale price rows only, for enabled commodities of the yard, or of all yards when
            // YardId is null.
            return Run(request, context => new GetCommoditiesForScalePriceOnlyResponse { CommoditiesForScalePrice = PriceListRegionScaleExport(context, request.YardId), Success = true });
        }

        public GetCommoditiesForTierPriceResponse GetCommoditiesForTierPrice(GetCommoditiesForTierPriceRequest request)
        {
            return Run(request, context =>
            {
                // Tier rows follow commodity code and then rising threshold.
                var tiers = context.CommodityPricings.Where(p => request.YardId == null || p.Commodity.YardId == request.YardId.Value)
                    .OrderBy(p => p.Commodity.Code).ThenBy(p => p.ThresholdQuantity).ToList();
                return new GetCommoditiesForTierPriceResponse
                {
                    CommoditiesForTierPrice = tiers.Select(p => new ExportImportCommodityTierPriceInformation
                    {
                        CommodityPriceId = p.Id, CommodityId = p.CommodityId, CommodityCode = p.Commodity.Code, TicketDescription = p.Commodity.PrintDescription,
                        MinWeight = p.ThresholdQuantity, Price = p.TierPrice, Plus = p.AddPrice, YardId = p.Commodity.YardId
                    }).ToList(),
                    Success = true
                };
            });
        }

        public GetPriceListForOneCommodityResponse GetPriceListForOneCommodity(GetPriceListForOneCommodityRequest request)
        {
            return Run(request, context => new GetPriceListForOneCommodityResponse
            {
                PriceListForOneCommodity = PriceListRegionExport(context, context.PriceListValues.Where(v => v.CommodityId == request.CommodityId).ToList()),
                Success = true
            });
        }

        /// <summary>
        /// Entries whose IsCleared equals the request flag, newest first.
        /// </summary>
        public GetImportExportErrorLogResponse GetImportExportErrorLog(GetImportExportErrorLogRequest request)
        {
            return Run(request, context => new GetImportExportErrorLogResponse
            {
                ErrorLogInfo = context.ErrorTables.Where(e => e.IsCleared == request.IsErrorCleared).OrderByDescending(e => e.ErrorDate).ToList()
                    .Select(e => new ErrorLogInformation { Id = e.Id, ComputerName = e.ComputerName, ImportSource = e.ImportSource, ErrorDate = e.ErrorDate, ErrorMessage = e.ErrorMessage, IsCleared = e.IsCleared }).ToList(),
                Success = true
            });
        }

        public UpdateErrorLogResponse UpdateErrorLog(UpdateErrorLogRequest request)
        {
            return Run(request, context =>
            {
                // Every uncleared entry is cleared at once; the request selects no subset.
                foreach (var error in context.ErrorTables.Where(e => !e.IsCleared).ToList()) error.IsCleared = true;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateErrorLogResponse { Success = true };
            });
        }

        /// <summary>
        /// A price worked out for a commodity, a customer and a weight.
        /// </summary>
        private class PriceListRegionPrice
        {
            public string ListName;
            public string Description;
            public PriceType PriceType;
            public decimal Amount;
            public Guid UnitOfMeasureId;
            public string Uom;
        }

        /// <summary>
        /// The price of a special price list value: "=" the amount, "+" the scale price plus it, "*" the scale price times it, "-" the
        /// scale price less it (as the special price list editor shows it).
        /// </summary>
        private static decimal PriceListRegionCalculate(string op, decimal amount, decimal scalePrice)
        {
            if (op == "=") return amount;
            if (op == "+") return amount + scalePrice;
            // Any operator other than "=", "+" or "*", a null one included, takes the subtraction
            // branch. Example with scale price 1.20: "+" 0.10 gives 1.30, "*" 0.9 gives 1.08 and
            // "-" 0.05 gives 1.15.
            return op == "*" ? amount * scalePrice : scalePrice - amount;
        }

        /// <summary>
        /// A tier's price as the commodity editor shows it: the scale price plus the tier's add price where one is set, else its own price.
        /// </summary>
        private static decimal PriceListRegionTierAmount(Commodity commodity, CommodityPricing tier)
        {
            // Example: scale price 1.00 with add price 0.05 gives 1.05; an add price of zero or
            // less uses TierPrice.
            return tier.AddPrice > 0 ? commodity.ScalePrice + tier.AddPrice : tier.TierPrice;
        }

        /// <summary>
        /// The customer's buy-side special price list values of the commodity valid at the date, in the ranking of the customer's lists.
        /// </summary>
        private static List<PriceListValue> PriceListRegionCustomerValues(FenlaRaEntities context, Guid commodityId, Guid customerId, DateTime date)
        {
            // Only customer links of the buy special price type count.
            var buy = (int)SpecialPriceType.Buy;
            // Lists are visited by Ranking and their values appended in that order, so the first
            // value comes from the best-ranked list that has one.
            var lists = context.CustomerPriceLists.Where(c => c.CustomerId == customerId && c.SpecialPriceTypeId == buy).OrderBy(c => c.Ranking).ToList();
            var values = new List<PriceListValue>();
            // A value is valid when it never expires or the date lies between BeginDate and
            // EndDate, both ends included; the order of several values within one list is left to
            // the query.
            foreach (var list in lists)
                values.AddRange(context.PriceListValues.Where(v => v.PriceListId == list.PriceListId && v.CommodityId == commodityId && (v.NoExpiration || (v.BeginDate <= date && v.EndDate >= date))).ToList());
            return values;
        }

        /// <summary>
        /// The price that applies: the customer's first-ranked special price, else the tier of the highest threshold that the weight reaches,
        /// else the scale price.
        /// </summary>
        private static PriceListRegionPrice PriceListRegionBest(FenlaRaEntities context, Commodity commodity, Guid customerId, decimal netWeight, DateTime date)
        {
            // Unit codes are loaded once to name the chosen unit.
            var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id, u => u.Code);
            // The first value of the best-ranked list wins outright, whatever the weight.
            var special = PriceListRegionCustomerValues(context, commodity.Id, customerId, date).FirstOrDefault();
            if (special != null)
                return new PriceListRegionPrice
                {
                    ListName = special.PriceList.Name, Description = special.Description, PriceType = PriceType.Special,
                    Amount = PriceListRegionCalculate(special.Operator, special.Amount, commodity.ScalePrice), UnitOfMeasureId = special.UnitOfMeasureId, Uom = CommodityRegionLookup(units, special.UnitOfMeasureId)
                };
            // The tier with the highest threshold not above the weight applies; e.g. thresholds 0,
            // 500 and 1000 with weight 750 pick 500.
            var tier = context.CommodityPricings.Where(p => p.CommodityId == commodity.Id && p.ThresholdQuantity <= netWeight).OrderByDescending(p => p.ThresholdQuantity).FirstOrDefault();
            // A matched tier whose threshold is zero or less falls through to the scale price, as
            // does a weight below every threshold.
            if (tier != null && tier.ThresholdQuantity > 0)
                return new PriceListRegionPrice { ListName = "Tier", PriceType = PriceType.Tier, Amount = PriceListRegionTierAmount(commodity, tier), UnitOfMeasureId = commodity.ScaleUomId ?? Guid.Empty, Uom = CommodityRegionLookup(units, commodity.ScaleUomId) };
            return new PriceListRegionPrice { ListName = "Scale", PriceType = PriceType.Normal, Amount = commodity.ScalePrice, UnitOfMeasureId = commodity.ScaleUomId ?? Guid.Empty, Uom = CommodityRegionLookup(units, commodity.ScaleUomId) };
        }

        private static void PriceListRegionSaveValue(FenlaRaEntities context, SpecialPriceListValueInformation information)
        {
            // Upserts by Id; an empty Id gets a fresh Guid written back into the information.
            var value = context.PriceListValues.FirstOrDefault(v => v.Id == information.Id);
            if (value == null)
            {
                if (information.Id == Guid.Empty) information.Id = Guid.NewGuid();
                value = new PriceListValue { Id = information.Id };
                context.PriceListValues.Add(value);
            }
            value.CommodityId = information.CommodityId;
            value.PriceListId = information.PriceListId;
            value.UnitOfMeasureId = information.UnitOfMeasureId;
            // An empty operator is stored as "=", so the amount is taken as the price.
            value.Operator = string.IsNullOrEmpty(information.Operator) ? "=" : information.Operator;
            value.Amount = information.Amount;
            value.Description = information.Description;
            value.BeginDate = information.BeginDate;
            value.EndDate = information.EndDate;
            value.NoExpiration = information.NoExpiration;
        }

        private static SpecialPriceListInformation PriceListRegionToInformation(FenlaRaEntities context, PriceList list)
        {
            var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id, u => u.Code);
            var information = new SpecialPriceListInformation
            {
                Id = list.Id, Name = list.Name, Description = list.Description, IsPopUpPrice = list.IsPopUpPrice, YardId = list.YardId,
                YardName = context.Yards.Where(y => y.Id == list.YardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty
            };
            // A value without a commodity gets an empty name and is calculated against a scale
            // price of 0, e.g. "+" 0.10 gives 0.10.
            information.Values = context.PriceListValues.Where(v => v.PriceListId == list.Id).ToList().Select(v => new SpecialPriceListValueInformation
            {
                Id = v.Id, CommodityId = v.CommodityId, CommodityName = v.Commodity != null ? v.Commodity.PrintDescription : string.Empty, Description = v.Description,
                PriceListId = v.PriceListId, UnitOfMeasureId = v.UnitOfMeasureId, Operator = v.Operator, Amount = v.Amount, BeginDate = v.BeginDate, EndDate = v.EndDate,
                NoExpiration = v.NoExpiration, ScalePrice = v.Commodity != null ? v.Commodity.ScalePrice : 0m, UnitOfMeasure = CommodityRegionLookup(units, v.UnitOfMeasureId),
                CalculatedPrice = PriceListRegionCalculate(v.Operator, v.Amount, v.Commodity != null ? v.Commodity.ScalePrice : 0m)
            }).ToList();
            return information;
        }

        private static List<ExportImportCommodityPriceInformation> PriceListRegionExport(FenlaRaEntities context, List<PriceListValue> values)
        {
            var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id, u => u.Code);
            // Unit codes and yard names are loaded once for all rows.
            var yards = context.Yards.ToList().ToDictionary(y => y.Id, y => y.Name);
            // Values whose commodity is missing are dropped. The description falls back to the
            // commodity's print description, and a missing list gives an empty list name.
            return values.Where(v => v.Commodity != null).Select(v => new ExportImportCommodityPriceInformation
            {
                PriceListValueId = v.Id, CommodityId = v.CommodityId, CommodityCode = v.Commodity.Code, TicketDescription = v.Description ?? v.Commodity.PrintDescription,
                PriceList = v.PriceList != null ? v.PriceList.Name : string.Empty, Price = PriceListRegionCalculate(v.Operator, v.Amount, v.Commodity.ScalePrice),
                UnitOfMeasure = CommodityRegionLookup(units, v.UnitOfMeasureId), BeginDate = v.BeginDate, EndDate = v.EndDate,
                MaxPrice = v.Commodity.MaxPrice, MaxUnitOfMeasure = CommodityRegionLookup(units, v.Commodity.MaxPriceUomId),
                YardId = v.Commodity.YardId, YardName = CommodityRegionLookup(yards, v.Commodity.YardId), IsPerpetual = v.NoExpiration
            }).ToList();
        }

        private static List<ExportImportCommodityPriceInformation> PriceListRegionScaleExport(FenlaRaEntities context, Guid? yardId)
        {
            var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id, u => u.Code);
            var yards = context.Yards.ToList().ToDictionary(y => y.Id, y => y.Name);
            // Disabled commodities are left out; each row carries the scale price and counts as
            // perpetual.
            var commodities = context.Commodities.Where(c => !c.IsDisabled && (yardId == null || c.YardId == yardId.Value)).OrderBy(c => c.Code).ToList();
            return commodities.Select(c => new ExportImportCommodityPriceInformation
            {
                CommodityId = c.Id, CommodityCode = c.Code, TicketDescription = c.PrintDescription, PriceList = string.Empty, Price = c.ScalePrice,
                UnitOfMeasure = CommodityRegionLookup(units, c.ScaleUomId),
                MaxPrice = c.MaxPrice, MaxUnitOfMeasure = CommodityRegionLookup(units, c.MaxPriceUomId),
                YardId = c.YardId, YardName = CommodityRegionLookup(yards, c.YardId), IsPerpetual = true
            }).ToList();
        }
        #endregion
    }
}
