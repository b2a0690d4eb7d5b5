/*
 * Lists, reads and saves customer quotes, each with commodity links that carry price, unit and
 * weight. SaveQuote makes the stored links match the incoming list, adding, updating and deleting
 * as needed. QuoteInformationOf builds the full view of a quote, including customer names and each
 * link's commodity description and unit code. It serves both GetQuote and the full dataset of
 * GetQuoteListByCustomer.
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
        #region Quote
        public GetQuoteListByCustomerResponse GetQuoteListByCustomer(GetQuoteListByCustomerRequest request)
        {
            return Run(request, context =>
            {
                var today = DateTime.Today;
                var quotes = context.Quotes.Where(q => q.CustomerId == request.CustomerId);
                // Expiration is compared with today's date, so a quote expiring today is still
                // listed.
                if (!request.IncludeExpiredQuotes) quotes = quotes.Where(q => q.Expiration >= today);
                if (!request.IncludeDisabled) quotes = quotes.Where(q => !q.IsDisabled);
                var response = new GetQuoteListByCustomerResponse { Success = true };
                if (request.GetFullDataset && response.FullQuoteList == null) response.FullQuoteList = new List<QuoteInformation>();
                foreach (var quote in quotes.OrderByDescending(q => q.QuoteNumber).ToList())
                {
                    var item = new QuoteListInformation();
                    Mapper.Map(quote, item);
                    // The link count is a separate query for each quote.
                    item.CommoditiesAssigned = context.QuoteCommodityXLinks.Count(x => x.QuoteId == quote.Id);
                    response.QuoteList.Add(item);
                    if (request.GetFullDataset) response.FullQuoteList.Add(QuoteInformationOf(context, quote));
                }
                return response;
            });
        }

        public GetQuoteResponse GetQuote(GetQuoteRequest request)
        {
            return Run(request, context =>
            {
                var quote = context.Quotes.FirstOrDefault(q => q.Id == request.QuoteId);
                if (quote == null) return new GetQuoteResponse { FailureInformation = "Quote not found" };
                return new GetQuoteResponse { Success = true, Quote = QuoteInformationOf(context, quote) };
            });
        }

        public SaveQuoteResponse SaveQuote(SaveQuoteRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Quote;
                if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                var quote = context.Quotes.FirstOrDefault(q => q.Id == info.Id);
                if (quote == null)
                {
                    quote = new Quote { Id = info.Id };
                    context.Quotes.Add(quote);
                    // A new quote with no number gets the highest existing number plus one, or 1
                    // when there are none.
                    if (info.QuoteNumber == 0) info.QuoteNumber = (context.Quotes.Select(q => (long?)q.QuoteNumber).Max() ?? 0) + 1;
                    if (info.CreatedByUserId == Guid.Empty) info.CreatedByUserId = request.CurrentUserId != Guid.Empty ? request.CurrentUserId : request.UserId;
                }
                Mapper.Map(info, quote);
                var existing = context.QuoteCommodityXLinks.Where(x => x.QuoteId == quote.Id).ToList();
                var keptIds = new List<Guid>();
                foreach (var commodityInfo in info.Commodities)
                {
                    if (commodityInfo.Id == Guid.Empty) commodityInfo.Id = Guid.NewGuid();
                    var link = existing.FirstOrDefault(x => x.Id == commodityInfo.Id);
                    if (link == null)
                    {
                        link = new QuoteCommodityXLink { Id = commodityInfo.Id };
                        context.QuoteCommodityXLinks.Add(link);
                    }
                    Mapper.Map(commodityInfo, link);
                    link.QuoteId = quote.Id;
                    keptIds.Add(link.Id);
                }
                // Stored links whose ids were not sent are deleted, so the quote ends up holding
                // exactly the commodities in the request.
                context.QuoteCommodityXLinks.RemoveRange(existing.Where(x => !keptIds.Contains(x.Id)));
                if (!request.BypassSave) context.SaveChanges();
                return new SaveQuoteResponse { Success = true };
            });
        }

        private static QuoteInformation QuoteInformationOf(FenlaRaEntities context, Quote quote)
        {
            var item = new QuoteInformation();
            Mapper.Map(quote, item);
            var customer = context.Customers.FirstOrDefault(c => c.Id == quote.CustomerId);
            if (customer != null)
            {
                item.Company = customer.Company;
                item.FirstName = customer.FirstName;
                item.LastName = customer.LastName;
            }
            // The left joins keep a link even when its commodity or unit is not found. In that
            // case the description and code come back null and are turned into empty strings
            // below.
            var rows = (from link in context.QuoteCommodityXLinks
                        where link.QuoteId == quote.Id
                        join commodity in context.Commodities on link.CommodityId equals commodity.Id into commodities
                        from commodity in commodities.DefaultIfEmpty()
                        join unit in context.UnitsOfMeasures on link.UnitOfMeasureId equals unit.Id into units
                        from unit in units.DefaultIfEmpty()
                        select new { link, Commodity = commodity.PrintDescription, Unit = unit.Code }).ToList();
            foreach (var row in rows)
            {
                var commodityItem = new QuoteCommodityInformation();
                Mapper.Map(row.link, commodityItem);
                commodityItem.Commodity = row.Commodity ?? string.Empty;
                commodityItem.UnitOfMeasure = row.Unit ?? string.Empty;
                commodityItem.QuoteNumber = quote.QuoteNumber;
                // Each commodity row copies the quote's number and reviewed flag, so a row still
                // carries them when used on its own.
                commodityItem.IsReviewed = quote.IsReviewed;
                item.Commodities.Add(commodityItem);
            }
            return item;
        }
        #endregion
    }
}
