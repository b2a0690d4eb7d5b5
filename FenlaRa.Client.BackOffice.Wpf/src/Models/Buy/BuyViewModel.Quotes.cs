/*
 * Handles the purchase-order and customer-quote side of the buy ticket. Quotes for a customer come
 * from the back-office service and are held in Quotes. Each assignment invalidates the actions, so
 * the quotes menu option follows the list. Once the user accepts the prompt, reviewed quote
 * commodities are tied to matching line items. Clearing undoes that link on every line item.
 * Line-item weights are also checked against purchase-order remaining weights, and the
 * descriptions of failing items are collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Quote;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        #region PurchaseOrders

        /// <summary>
        /// Returns null, not an empty list, when no purchase order is selected or no item fails the
        /// check.
        /// </summary>
        List<string> CheckPurchaseOrderWeightsBeforeClose()
        {
            List<string> warnings = null;

            if (selectedPurchaseOrder == null) return null;

            // Purchase-order items with a unit of measure are paired with non-void line items that
            // have a scale unit, matched by item id. The remaining weight is converted into the
            // line item's unit. Because weightUsed appears on both sides, a pair fails only when
            // that converted remaining weight is below zero. Enum.Parse throws if either unit
            // string is not a ConversionWeight name.
            var results = (from qts in PurchaseOrders.SelectMany(cm => cm.Items).ToList().
                                       Where(itm => (!string.IsNullOrEmpty(itm.UnitOfMeasure)))
                           join comms in LineItems.Where(itm => !string.IsNullOrEmpty(itm.ScaleUnit)) on qts.Id equals comms.PurchaseOrderItemId
                           let uomCode = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), qts.UnitOfMeasure)
                           let itmCode = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), comms.ScaleUnit)
                           let weightUsed = GetPurchaseOrderCommodityWeightUsed(qts.Id, qts.UnitOfMeasure.IsQuantity())
                           let convertQtWt = UnitConverter.ConvertToUnit(qts.WeightRemaining, uomCode, itmCode)
                           where comms.TicketItemStatus != (int)TicketItemStatus.Void
                           select new { isValid = weightUsed <= convertQtWt + weightUsed, description = comms.PrintDescription }).
                                        ToList().Where(q => !q.isValid);

            foreach (var result in results)
            {
                // The list is created lazily, so callers must treat null as "no warnings".
                if (warnings == null) warnings = new List<string>();
                warnings.Add(result.description);
            }

            return warnings;
        }

        #endregion
        #region Quotes

        List<QuoteDataModel> Quotes
        {
            get { return _quotes; }
            // Every assignment calls InvalidateAllActions, including assigning null after a failed
            // load.
            set
            {
                _quotes = value;
                InvalidateAllActions();
            }
        }

        void SetQuote(Guid custId)
        {
            Quotes = GetQuotesForCustomer(custId);
            // ApplyQuotes only shows a notice; pricing is applied later through
            // ApplyQuotesImplementation.
            ApplyQuotes();
        }

        void QuotesRefresh()
        {
            // With no customer on the ticket the current list is kept unchanged.
            if (TicketInfo.CustomerId == Guid.Empty) return;
            Quotes = GetQuotesForCustomer(TicketInfo.CustomerId);
        }

        List<QuoteDataModel> GetQuotesForCustomer(Guid custId)
        {
            var response = GetQuoteListByCustomer(new GetQuoteListByCustomerRequest
            {
                CustomerId = custId,
                GetFullDataset = true
            });

            // On success each quote is converted to a QuoteDataModel. Each commodity gets its own
            // model, built with the quote's customer id and company before the remaining fields
            // are mapped onto it.
            if (response.Success && response.FullQuoteList != null)
            {
                var result = new List<QuoteDataModel>();

                foreach (var quoteInformation in response.FullQuoteList)
                {
                    var quoteModel = quoteInformation.ConvertToType<QuoteInformation, QuoteDataModel>();

                    foreach (var qt in quoteInformation.Commodities)
                    {
                        var comm = new QuoteCommodityDataModel(quoteInformation.CustomerId, quoteInformation.Company);
                        Mapper.Map(qt, comm);
                        quoteModel.Commodities.Add(comm);
                    }
                    result.Add(quoteModel);
                }
                return result;
            }

            // On failure the failure information is shown and null is returned, so Quotes can
            // become null.
            StatusMessageHelper.Show(response.FailureInformation);
            return null;
        }

        static GetQuoteListByCustomerResponse GetQuoteListByCustomer(GetQuoteListByCustomerRequest request)
        {
            var response = (new ServiceHelper().Call<IBackOfficeService>(service => service.GetQuoteListByCustomer(request)) as GetQuoteListByCustomerResponse);
            // A null service result is replaced so callers can always read Success and
            // FailureInformation.
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetQuoteListByCustomerResponse>();
            return response;
        }

        bool ShowQuotesOption()
        {
            // The option is offered only while _onMenu is set and at least one quote is loaded.
            return _onMenu && Quotes != null && Quotes.Any();
        }

        bool QuotesApplicable(IEnumerable<QuoteDataModel> quotes)
        {
            // True when any quote commodity matches the commodity of some line item, void items
            // included, and still has weight remaining above zero.
            if (quotes.Any(qt => qt.Commodities.Any(comm => LineItems.Select(itm => itm.Commodity.Id).Contains(comm.CommodityId) && comm.WeightRemaining > 0)))
                return true;
            return false;
        }

        void ClearQuotes()
        {
            // Resetting the flag makes UpdateQuotePricing a no-op until quotes are applied again.
            _useAnyValidQuotes = false;

            foreach (var lineItem in LineItems)
            {
                RemoveQuotePricing(lineItem);
                OverridePrice(false, lineItem);
            }
        }

        void ApplyQuotes()
        {
            if (Quotes == null || !Quotes.Any()) return;

            MessageBoxHelper.ShowInformation("Quotes available for this customer", "Quotes Available");
        }

        void ApplyQuotesPrompt()
        {
            // The prompt depends on PurchaseOrders having entries. Yes applies quotes; No and
            // Cancel both clear them.
            if (!PurchaseOrders.Any()) return;

            MessageBoxHelper.ShowQuestion("Quotes available for this customer. Apply quotes?", "Apply Quotes", MessageBoxButtons.YesNoCancel, r =>
            {
                _useAnyValidPurchaseOrders = r.ModelMessageBox.Result == MessageBoxResults.Yes;
                if (r.ModelMessageBox.Result == MessageBoxResults.Yes) ApplyQuotesImplementation();
                else ClearQuotes();
            });
        }

        void ApplyQuotesImplementation()
        {
            if (Quotes == null || !Quotes.Any()) return;

            // The purchase order is cleared before quote pricing is switched on.
            ClearPurchaseOrder();

            _useAnyValidQuotes = true;

            UpdateQuotePricing();
        }

        void UpdateQuotePricing()
        {
            if (Quotes == null || !Quotes.Any() || !_useAnyValidQuotes) return;
            var comms = new List<QuoteCommodityDataModel>();
            Quotes.ForEach(quote => comms.AddRange(quote.Commodities));
            // Commodities are joined to line items by commodity id and then to their quote by
            // QuoteId, keeping only reviewed quotes. If two reviewed quote commodities match one
            // line item, the later one in Quotes order overwrites QuoteCommodityId.
            foreach (var item in comms.Join(LineItems, itms => itms.CommodityId, comm => comm.Commodity.Id, (itms, comm) => new { itms, comm, }).Join(Quotes, a => a.itms.QuoteId, qt => qt.Id, (a, qt) => new QuoteLineItem { LineItem = a.comm, QuoteCommodity = a.itms, IsReviewed = qt.IsReviewed }).ToList().Where(itm => itm.IsReviewed))
            {
                item.LineItem.QuoteCommodityId = item.QuoteCommodity.Id;
                OverridePrice(false, item.LineItem);
            }
        }

        List<LineItemDataViewModel> GetLineItemsForRepricing(Guid commodityId)
        {
            return LineItems.Where(l => l.TicketItemStatus != (int)TicketItemStatus.Void &&
                                        Equals(l.Commodity.Id, commodityId)).ToList();
        }

        void RemoveQuotePricing(LineItemDataViewModel lineitem)
        {
            lineitem.QuoteCommodityId = null;
            lineitem.AvailableQuoteWeight = null;
            lineitem.QuoteUnitOfMeasure = null;
        }

        /// <summary>
        /// Line items whose QuoteCommodityId is null never match, so with no linked items the sum
        /// is zero.
        /// </summary>
        decimal GetQuoteCommodityWeightUsed(Guid quoteCommId, bool isQuantity)
        {
            // Sums quantity instead of net weight for count-based units; void line items
            // are excluded.
            return LineItems.Where(itm => itm.TicketItemStatus != (int)TicketItemStatus.Void && itm.QuoteCommodityId == quoteCommId).Sum(i => isQuantity ? i.Quantity : i.NetWeight);
        }

        #endregion
    }
}
