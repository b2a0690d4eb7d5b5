/*
 * Maintains currencies with their denominations and conversions, and answers conversion questions
 * for yards and tickets. Each public operation passes its request and a lambda to Run and builds
 * its response inside it; a lookup by Id that finds nothing returns a response with only
 * FailureInformation. Reads build CurrencyInformation through CurrencyToInformation and
 * CurrencyConversionToInformation from lists already loaded. Writes edit tracked entities and call
 * SaveChanges unless BypassSave is set. CurrencyOfYard reads a yard's currency from its general
 * options, and CurrencyFactor turns a pair of currencies into a factor; both the factor query and
 * the ticket conversion log use it.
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
        #region Currency
        public GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCurrencyListResponse { Success = true };
                // All denominations and conversions are loaded once and handed to
                // CurrencyToInformation for every currency, which filters them per currency in
                // memory instead of querying once per currency.
                var denominations = context.Denominations.ToList();
                var conversions = context.CurrencyConversions.ToList();
                // Ordered by code, so the list comes back sorted by code. The same list also
                // serves CurrencyConversionToInformation to find converted-currency codes.
                var currencies = context.Currencies.OrderBy(c => c.Code).ToList();
                foreach (var currency in currencies)
                    response.CurrencyList.Add(CurrencyToInformation(currency, denominations, conversions, currencies));
                return response;
            });
        }

        public GetCurrencyResponse GetCurrency(GetCurrencyRequest request)
        {
            return Run(request, context =>
            {
                var currency = context.Currencies.FirstOrDefault(c => c.Id == request.CurrencyId);
                if (currency == null) return new GetCurrencyResponse { FailureInformation = "Currency not found" };
                // Only this currency's denominations and the conversions into it are loaded;
                // CurrencyToInformation would filter a wider list the same way.
                var denominations = context.Denominations.Where(d => d.CurrencyId == currency.Id).ToList();
                var conversions = context.CurrencyConversions.Where(c => c.ConvertedCurrencyId == currency.Id).ToList();
                // CanDelete is the negation of CurrencyInUse, so a currency that is referenced
                // anywhere, or that has a denomination counted in a drawer, reports false.
                return new GetCurrencyResponse
                {
                    Success = true,
                    CanDelete = !CurrencyInUse(context, currency.Id),
                    Currency = CurrencyToInformation(currency, denominations, conversions, context.Currencies.ToList())
                };
            });
        }

        public SaveCurrencyResponse SaveCurrency(SaveCurrencyRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Currency;
                // The code is checked first, so a blank or whitespace code fails before anything
                // in the context is touched.
                if (string.IsNullOrWhiteSpace(information.Code)) return new SaveCurrencyResponse { FailureInformation = "A currency needs a code" };
                // Codes are unique across currencies: another currency (different Id) with the
                // same code fails, while the currency itself may keep its code.
                if (context.Currencies.Any(c => c.Code == information.Code && c.Id != information.Id))
                    return new SaveCurrencyResponse { FailureInformation = "The currency code " + information.Code + " is already used" };

                // An unknown Id creates the currency under the Id from the request, so the caller
                // supplies the key of a new currency.
                var currency = context.Currencies.FirstOrDefault(c => c.Id == information.Id);
                if (currency == null)
                {
                    currency = new Currency { Id = information.Id };
                    context.Currencies.Add(currency);
                }
                currency.Code = information.Code;
                currency.Description = information.Description;
                currency.IsDisabled = information.IsDisabled;

                // Denominations: those no longer sent are removed (unless counted in a drawer), the rest added or updated.
                var keptDenominations = information.Denominations.Select(d => d.Id).ToList();
                // The query is materialized with ToList before the loop, so removing from the set
                // does not disturb the enumeration.
                foreach (var old in context.Denominations.Where(d => d.CurrencyId == currency.Id && !keptDenominations.Contains(d.Id)).ToList())
                    if (!old.CashDrawerCounts.Any()) context.Denominations.Remove(old);
                foreach (var d in information.Denominations)
                {
                    // Denominations are found by Id alone, across all currencies; a matched row
                    // then has its CurrencyId set to this currency, whatever currency it had
                    // before.
                    var denomination = context.Denominations.FirstOrDefault(x => x.Id == d.Id);
                    if (denomination == null)
                    {
                        denomination = new Denomination { Id = d.Id };
                        context.Denominations.Add(denomination);
                    }
                    denomination.CurrencyId = currency.Id;
                    denomination.Description = d.Description;
                    denomination.Factor = d.Factor;
                }

                // Conversions into this currency, one a base currency.
                if (information.Conversions.GroupBy(c => c.BaseCurrencyId).Any(g => g.Count() > 1))
                    return new SaveCurrencyResponse { FailureInformation = "A base currency may be converted only once" };
                // By this point the denomination edits are already tracked in the context; the
                // failure returns around here come before this method's SaveChanges call.
                var keptConversions = information.Conversions.Select(c => c.Id).ToList();
                // Unlike denominations, conversions no longer sent are removed without any guard;
                // ToList again lets the loop remove from the set.
                foreach (var old in context.CurrencyConversions.Where(c => c.ConvertedCurrencyId == currency.Id && !keptConversions.Contains(c.Id)).ToList())
                    context.CurrencyConversions.Remove(old);
                foreach (var c in information.Conversions)
                {
                    // This check runs inside the loop, so earlier conversions of the same request
                    // may already have been added or updated in the context when it fails.
                    if (c.BaseCurrencyId == currency.Id) return new SaveCurrencyResponse { FailureInformation = "A currency cannot be converted into itself" };
                    // Conversions are matched by Id across all conversions, and a matched row is
                    // then pointed at this currency as its converted currency.
                    var conversion = context.CurrencyConversions.FirstOrDefault(x => x.Id == c.Id);
                    if (conversion == null)
                    {
                        conversion = new CurrencyConversion { Id = c.Id };
                        context.CurrencyConversions.Add(conversion);
                    }
                    conversion.BaseCurrencyId = c.BaseCurrencyId;
                    conversion.ConvertedCurrencyId = currency.Id;
                    conversion.ConversionFactor = c.ConversionFactor;
                }

                // With BypassSave the changes stay only in the context, and nothing is written
                // here.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCurrencyResponse { Success = true };
            });
        }

        public DeleteCurrencyResponse DeleteCurrency(DeleteCurrencyRequest request)
        {
            return Run(request, context =>
            {
                var currency = context.Currencies.FirstOrDefault(c => c.Id == request.CurrencyId);
                if (currency == null) return new DeleteCurrencyResponse { FailureInformation = "Currency not found" };
                // The in-use check comes before any removal. A currency referenced by customers,
                // drawers, tickets, options, payables, ledger vendors, item taxes or conversion
                // logs, or one with a drawer-counted denomination, therefore fails with nothing
                // changed.
                if (CurrencyInUse(context, currency.Id))
                    return new DeleteCurrencyResponse { FailureInformation = "The currency " + currency.Code + " is in use and cannot be deleted" };
                // Denominations come through the navigation property and are copied with ToList,
                // because removing them changes that collection during iteration.
                foreach (var d in currency.Denominations.ToList()) context.Denominations.Remove(d);
                // Conversions are removed in both directions, as base and as converted currency,
                // so no conversion is left referring to the deleted currency.
                foreach (var c in context.CurrencyConversions.Where(c => c.BaseCurrencyId == currency.Id || c.ConvertedCurrencyId == currency.Id).ToList())
                    context.CurrencyConversions.Remove(c);
                context.Currencies.Remove(currency);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteCurrencyResponse { Success = true };
            });
        }

        public GetYardCurrencyResponse GetYardCurrency(GetYardCurrencyRequest request)
        {
            return Run(request, context =>
            {
                // CurrencyOfYard gives Guid.Empty for a yard without general options; that finds
                // no currency, and the call fails.
                var currencyId = CurrencyOfYard(context, request.YardId);
                var currency = context.Currencies.FirstOrDefault(c => c.Id == currencyId);
                if (currency == null) return new GetYardCurrencyResponse { FailureInformation = "The yard has no currency" };
                var denominations = context.Denominations.Where(d => d.CurrencyId == currency.Id).ToList();
                var conversions = context.CurrencyConversions.Where(c => c.ConvertedCurrencyId == currency.Id).ToList();
                return new GetYardCurrencyResponse
                {
                    Success = true,
                    Currency = CurrencyToInformation(currency, denominations, conversions, context.Currencies.ToList())
                };
            });
        }

        public AddTicketHeadCurrencyConversionLogEntryResponse AddTicketHeadCurrencyConversionLogEntry(AddTicketHeadCurrencyConversionLogEntryRequest request)
        {
            return Run(request, context =>
            {
                // Only Id, YardId and CurrencyId are projected, so the whole ticket is not loaded.
                var ticket = context.TicketHeads.Where(t => t.Id == request.TicketHeadid)
                    .Select(t => new { t.Id, t.YardId, t.CurrencyId }).FirstOrDefault();
                if (ticket == null) return new AddTicketHeadCurrencyConversionLogEntryResponse { FailureInformation = "Ticket not found" };
                // A ticket in the yard's own currency (or in none) has no conversion to log.
                var yardCurrencyId = CurrencyOfYard(context, ticket.YardId);
                // Success is also returned without logging when the yard has no currency, which
                // CurrencyOfYard reports as Guid.Empty.
                if (!ticket.CurrencyId.HasValue || yardCurrencyId == Guid.Empty || ticket.CurrencyId.Value == yardCurrencyId)
                    return new AddTicketHeadCurrencyConversionLogEntryResponse { Success = true };
                // ConversionFactor comes from CurrencyFactor, from the yard's currency to the
                // ticket's. When no conversion is set up in either direction it is 0, and the
                // entry is still added. DateCreated takes the request's DateClosed.
                context.TicketHeadCurrencyConversionLogs.Add(new TicketHeadCurrencyConversionLog
                {
                    Id = Guid.NewGuid(),
                    TicketHeadId = ticket.Id,
                    BaseCurrencyId = yardCurrencyId,
                    ConvertedCurrencyId = ticket.CurrencyId.Value,
                    ConversionFactor = CurrencyFactor(context, yardCurrencyId, ticket.CurrencyId.Value),
                    DateCreated = request.DateClosed
                });
                if (!request.BypassSave) context.SaveChanges();
                return new AddTicketHeadCurrencyConversionLogEntryResponse { Success = true };
            });
        }

        public GetTicketHeadCurrencyConversionLogResponse GetTicketHeadCurrencyConversionLog(GetTicketHeadCurrencyConversionLogRequest request)
        {
            // The contracts carry no ticket and no rows: the call only tells whether the log can be read.
            return Run(request, context =>
            {
                context.TicketHeadCurrencyConversionLogs.Count();
                return new GetTicketHeadCurrencyConversionLogResponse { Success = true };
            });
        }

        public GetCurrencyConversionsResponse GetCurrencyConversions(GetCurrencyConversionsRequest request)
        {
            return Run(request, context =>
            {
                var currencies = context.Currencies.ToList();
                var response = new GetCurrencyConversionsResponse { Success = true };
                ((BaseResponse)response).Success = true;
                // Conversions with the currency on either side are returned, unlike
                // CurrencyToInformation, which shows only conversions into a currency.
                foreach (var conversion in context.CurrencyConversions.Where(c => c.ConvertedCurrencyId == request.CurrencyId || c.BaseCurrencyId == request.CurrencyId).ToList())
                    response.Conversions.Add(CurrencyConversionToInformation(conversion, currencies));
                return response;
            });
        }

        public GetCurrencyConversionFactorResponse GetCurrencyConversionFactor(GetCurrencyConversionFactorRequest request)
        {
            return Run(request, context =>
            {
                // Guid.Empty in FromCurrencyId or ToCurrencyId stands for the yard's currency.
                // With both empty the two sides are equal, and the factor is 1.
                var fromId = request.FromCurrencyId == Guid.Empty ? CurrencyOfYard(context, request.YardId) : request.FromCurrencyId;
                var toId = request.ToCurrencyId == Guid.Empty ? CurrencyOfYard(context, request.YardId) : request.ToCurrencyId;
                var factor = CurrencyFactor(context, fromId, toId);
                // A factor of 0 is how CurrencyFactor says that no conversion exists in either
                // direction, so it is returned as a failure rather than as a rate.
                if (factor == 0) return new GetCurrencyConversionFactorResponse { FailureInformation = "No conversion between these currencies" };
                return new GetCurrencyConversionFactorResponse { Success = true, ConversionFactor = factor };
            });
        }

        /// <summary>Whether any row refers to the currency or to a denomination of it counted in a drawer (then it cannot be deleted).</summary>
        private static bool CurrencyInUse(FenlaRaEntities context, Guid currencyId)
        {
            // One query projects a bool for the currency row; FirstOrDefault gives false when no
            // currency has that Id.
            return context.Currencies.Where(c => c.Id == currencyId)
                .Select(c => c.Customers.Any() || c.Drawers.Any() || c.TicketHeads.Any() || c.GeneralOptions.Any()
                             || c.AccountPayableLineItems.Any() || c.GeneralLedgerVendors.Any() || c.TicketItemTaxes.Any()
                             || c.TicketHeadCurrencyConversionLogs.Any() || c.Denominations.Any(d => d.CashDrawerCounts.Any()))
                .FirstOrDefault();
        }

        /// <summary>The currency of a yard's general options (Guid.Empty when it has none).</summary>
        private static Guid CurrencyOfYard(FenlaRaEntities context, Guid yardId)
        {
            // If a yard has several general options rows, the first one the database returns
            // decides.
            return context.GeneralOptions.Where(o => o.YardId == yardId).Select(o => o.CurrencyId).FirstOrDefault();
        }

        /// <summary>
        /// How much of currency "to" one unit of currency "from" is: 1 for the same currency, the factor of a
        /// conversion from "from" into "to", else the inverse of one the other way; 0 when none is set up.
        /// </summary>
        private static decimal CurrencyFactor(FenlaRaEntities context, Guid fromId, Guid toId)
        {
            // Example: a conversion with base A, converted B and factor 4 gives 4 from A to B.
            // From B to A no direct row exists, so the inverse is used and gives 1 / 4 = 0.25.
            if (fromId == toId) return decimal.One;
            var direct = context.CurrencyConversions.FirstOrDefault(c => c.BaseCurrencyId == fromId && c.ConvertedCurrencyId == toId);
            if (direct != null) return direct.ConversionFactor;
            var inverse = context.CurrencyConversions.FirstOrDefault(c => c.BaseCurrencyId == toId && c.ConvertedCurrencyId == fromId);
            // A stored inverse factor of 0 yields 0 instead of dividing by zero.
            return inverse == null || inverse.ConversionFactor == 0 ? 0 : decimal.One / inverse.ConversionFactor;
        }

        /// <summary>
        /// Denominations and conversions are filtered to this currency here, so callers may pass
        /// lists covering all currencies. The currencies list is used only to find
        /// converted-currency codes.
        /// </summary>
        private static CurrencyInformation CurrencyToInformation(Currency currency, List<Denomination> denominations, List<CurrencyConversion> conversions, List<Currency> currencies)
        {
            var information = new CurrencyInformation
            {
                Id = currency.Id,
                Code = currency.Code,
                Description = currency.Description,
                IsDisabled = currency.IsDisabled
            };
            // Denominations are listed by ascending Factor, and DenominationId repeats Id.
            foreach (var d in denominations.Where(d => d.CurrencyId == currency.Id).OrderBy(d => d.Factor))
                information.Denominations.Add(new DenominationInformation { Id = d.Id, DenominationId = d.Id, CurrencyId = d.CurrencyId, Description = d.Description, Factor = d.Factor });
            // Only conversions into this currency are shown; a conversion from it appears under
            // the other currency.
            foreach (var c in conversions.Where(c => c.ConvertedCurrencyId == currency.Id))
                information.Conversions.Add(CurrencyConversionToInformation(c, currencies));
            return information;
        }

        private static CurrencyConversionInformation CurrencyConversionToInformation(CurrencyConversion conversion, List<Currency> currencies)
        {
            // The code shown is that of the converted currency; a currency missing from the passed
            // list gives an empty string.
            var converted = currencies.FirstOrDefault(c => c.Id == conversion.ConvertedCurrencyId);
            return new CurrencyConversionInformation
            {
                Id = conversion.Id,
                BaseCurrencyId = conversion.BaseCurrencyId,
                ConvertedCurrencyId = conversion.ConvertedCurrencyId,
                ConversionFactor = conversion.ConversionFactor,
                ConvertedCurrency = converted == null ? string.Empty : converted.Code
            };
        }
        #endregion
    }
}
