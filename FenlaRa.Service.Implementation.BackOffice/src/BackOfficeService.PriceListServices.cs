/*
 * Prices a commodity for a ticket, works out the sales taxes on a price, and lists price lists for
 * browsing or for one commodity. Each public method runs its query inside Run, which supplies the
 * data context, and returns a response that either carries Success or a FailureInformation
 * message. GetTicketSpecialPricing picks one price source and then passes the chosen price to
 * PriceListServicesTaxes, the same tax routine GetCommodityTaxList uses for a caller-supplied
 * price. The taxes are therefore always worked out on the final price, whichever source supplied
 * it.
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
        #region PriceListServices
        public GetTicketSpecialPricingResponse GetTicketSpecialPricing(GetTicketSpecialPricingRequest request)
        {
            return Run(request, context =>
            {
                var commodity = context.Commodities.FirstOrDefault(c => c.Id == request.CommodityId);
                if (commodity == null) return new GetTicketSpecialPricingResponse { FailureInformation = "Commodity not found" };
                // The units are read into memory and keyed by Id so the quote branch can turn a
                // unit id into its code without another query.
                var units = context.UnitsOfMeasures.ToList().ToDictionary(u => u.Id, u => u.Code);
                var response = new GetTicketSpecialPricingResponse { Success = true };
                var now = DateTime.Now;

                // a purchase order of the customer's with weight left on the commodity comes first, then a valid quote, then the price lists
                var orderItem = request.PurchaseOrderId.HasValue
                    ? context.PurchaseOrderItems.Where(i => i.PurchaseOrderHeadId == request.PurchaseOrderId.Value && i.CommodityId == commodity.Id && i.PurchaseOrderHead.VoidDate == null && !i.PurchaseOrderHead.IsFinished).OrderBy(i => i.Sequence).FirstOrDefault()
                    : null;
                // Quotes are only searched when no order item was found and the request asks for
                // quotes. The quote must belong to the customer, be enabled, not yet expired and
                // still have weight left. Ordering by Expiration takes the quote that runs out
                // soonest.
                var quoteItem = orderItem == null && request.QuotesApplied
                    ? context.QuoteCommodityXLinks.Where(q => q.CommodityId == commodity.Id && q.Quote.CustomerId == request.CustomerId && !q.Quote.IsDisabled && q.Quote.Expiration >= now && q.Weight > q.WeightUsed).OrderBy(q => q.Quote.Expiration).FirstOrDefault()
                    : null;
                if (orderItem != null)
                {
                    response.PriceType = (int)PriceType.PurchaseOrder;
                    response.ListName = "Purchase Order";
                    response.Price = orderItem.Price;
                    response.UnitOfMeasureId = orderItem.UnitOfMeasureId;
                    response.UnitOfMeasureCode = orderItem.UnitOfMeasure;
                    response.PurchaseOrderItemId = orderItem.Id;
                    // Remaining weight on the order line, e.g. OrderWeight 1000 with WeightUsed
                    // 400 gives 600.
                    response.AvailablePurchaseOrderWeight = orderItem.OrderWeight - orderItem.WeightUsed;
                    response.Description = orderItem.PrintDescription;
                    response.OverridePrice = true;
                }
                else if (quoteItem != null)
                {
                    response.PriceType = (int)PriceType.Quote;
                    response.ListName = "Quote";
                    response.Price = quoteItem.Price;
                    response.UnitOfMeasureId = quoteItem.UnitOfMeasureId;
                    // The code is looked up from the units dictionary built above, because the
                    // quote link carries only the unit id.
                    response.UnitOfMeasureCode = CommodityRegionLookup(units, quoteItem.UnitOfMeasureId);
                    response.QuoteCommodityId = quoteItem.Id;
                    response.AvailableQuoteWeight = quoteItem.Weight - quoteItem.WeightUsed;
                    response.OverridePrice = true;
                }
                else
                {
                    // With neither an order nor a quote, the best price-list price is used. Only a
                    // Normal price leaves OverridePrice false.
                    var price = PriceListRegionBest(context, commodity, request.CustomerId, request.Net, now);
                    response.PriceType = (int)price.PriceType;
                    response.ListName = price.ListName;
                    response.Price = price.Amount;
                    response.UnitOfMeasureId = price.UnitOfMeasureId;
                    response.UnitOfMeasureCode = price.Uom;
                    response.Description = price.Description;
                    response.OverridePrice = price.PriceType != PriceType.Normal;
                }
                // Taxes use response.Price after the branch, so they follow whichever source set
                // the price.
                response.LineItemTaxList = PriceListServicesTaxes(context, commodity, request.CustomerId, response.Price);
                return response;
            });
        }

        public GetCommodityTaxListResponse GetCommodityTaxList(GetCommodityTaxListRequest request)
        {
            return Run(request, context =>
            {
                var commodity = context.Commodities.FirstOrDefault(c => c.Id == request.CommodityId);
                if (commodity == null) return new GetCommodityTaxListResponse { FailureInformation = "Commodity not found" };
                return new GetCommodityTaxListResponse { LineItemTaxList = PriceListServicesTaxes(context, commodity, request.CustomerId, request.Price), Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList.GetPriceListCollectionResponse GetPriceListCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList.GetPriceListCollectionRequest request)
        {
            return Run(request, context =>
            {
                var yards = (request.YardIdCollection ?? new List<Guid>()).ToList();
                // With IsShowAll, the term list is empty, so the All test below passes every list.
                // Otherwise blank terms are dropped so they cannot filter anything out.
                var terms = request.IsShowAll ? new List<string>() : (request.SearchTerms ?? new List<string>()).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
                // The yard filter runs in the database, and an empty yard list means every yard.
                // The term match runs in memory after ToList. Each term must appear, ignoring
                // case, in either the name or the description.
                var lists = context.PriceLists.Where(p => yards.Count == 0 || yards.Contains(p.YardId)).OrderBy(p => p.Name).ToList()
                    .Where(p => terms.All(t => (p.Name ?? string.Empty).IndexOf(t, StringComparison.OrdinalIgnoreCase) >= 0 || (p.Description ?? string.Empty).IndexOf(t, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
                // With no Take, the page size is the whole result, so everything comes back on one
                // page. It is at least 1 so the division below never divides by zero. With no
                // lists at all, TotalPages works out to (0+1-1)/1 = 0.
                var take = request.Take > 0 ? request.Take : Math.Max(lists.Count, 1);
                var page = request.Page > 0 ? request.Page : 1;
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList.GetPriceListCollectionResponse
                {
                    Collection = lists.Skip((page - 1) * take).Take(take).Select(p => new FenlaRa.Service.Contracts.BackOffice.Information.PriceList.BasicPriceListInformation { Id = p.Id, Name = p.Name, Description = p.Description, IsPopupPrice = p.IsPopUpPrice, YardId = p.YardId }).ToList(),
                    Page = page,
                    TotalPages = (lists.Count + take - 1) / take,
                    PaginatedId = request.PaginatedId == Guid.Empty ? Guid.NewGuid() : request.PaginatedId,
                    Success = true
                };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList.GetPriceListForCommodityResponse GetPriceListForCommodity(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList.GetPriceListForCommodityRequest request)
        {
            return Run(request, context =>
            {
                var now = DateTime.Now;
                // The first query only finds which lists hold a value for the commodity. With
                // ValidOnly set, a value counts if it never expires or if now falls inclusively
                // between BeginDate and EndDate.
                var lists = context.PriceListValues.Where(v => v.CommodityId == request.CommodityId && (!request.ValidOnly || v.NoExpiration || (v.BeginDate <= now && v.EndDate >= now)))
                    .Select(v => v.PriceList).Distinct().ToList();
                // Each list's values are filtered again by the same commodity and validity test,
                // because PriceListRegionToInformation returns the list's values for every
                // commodity it holds. Each kept value is then stamped with the list it came from.
                var values = lists.SelectMany(l => PriceListRegionToInformation(context, l).Values.Where(v => v.CommodityId == request.CommodityId && (!request.ValidOnly || v.NoExpiration || (v.BeginDate <= now && v.EndDate >= now)))
                    .Select(v =>
                    {
                        v.RelatedPriceList = new SpecialPriceListInformation { Id = l.Id, Name = l.Name, Description = l.Description, IsPopUpPrice = l.IsPopUpPrice, YardId = l.YardId };
                        return v;
                    })).ToList();
                // Everything is returned at once, so the paging fields are fixed at one page.
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList.GetPriceListForCommodityResponse { Collection = values, Page = 1, TotalPages = 1, Success = true };
            });
        }

        /// <summary>
        /// The sales taxes on a taxable commodity bought from the customer: the customer's buy-side taxes, each at the customer's override
        /// rate where one is set.
        /// </summary>
        private static List<TicketItemTaxInformation> PriceListServicesTaxes(FenlaRaEntities context, Commodity commodity, Guid customerId, decimal price)
        {
            // A commodity that is not taxable gets an empty tax list rather than null.
            if (!commodity.Taxable) return new List<TicketItemTaxInformation>();
            var taxes = context.CustomerSalesTaxes.Where(t => t.CustomerId == customerId && t.IsBuySide && t.IsTaxEligible).Select(t => new { t.SalesTaxId, t.OverrideTaxRate, t.SalesTax.TaxName, t.SalesTax.TaxPercent }).ToList();
            return taxes.Select(t =>
            {
                // An override rate above zero replaces the tax's own percent. Zero or less falls
                // back to the standard rate.
                var percent = t.OverrideTaxRate > 0 ? t.OverrideTaxRate : t.TaxPercent;
                return new TicketItemTaxInformation
                {
                    Id = Guid.NewGuid(), SalesTaxId = t.SalesTaxId, TaxName = t.TaxName, TaxPercent = percent, DateApplied = DateTime.Now,
                    TaxAmount = Math.Round(price * percent / 100m, 2), TaxAmountInAssignedCurrency = Math.Round(price * percent / 100m, 2), CustomerRateOverride = t.OverrideTaxRate > 0
                };
            }).ToList();
        }
        #endregion
    }
}
