/*
 * Turns purchase and payment report records into general-ledger groups, one group per kind of
 * posting: cash, payment-method deductions, EZ cash, credit card, checks, purchases or purchase
 * adjustments, and write-offs. Each public method takes the whole record list and keeps only the
 * records whose GlType matches its kind. It then groups or maps those records into ledger objects
 * and returns a GeneralLedgerGroupObject marked ready to transfer. The methods only read the list
 * and share nothing but the parameters object given to the constructor, which supplies the posting
 * end date and, for purchases, the account choice, so they can be called in any order on the same
 * list. A failure inside a method is caught and returned as a group that is not ready and carries
 * the exception message.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.BuyModels
{
    /// <summary>
    ///   Class BuyGroupGenerator.
    /// </summary>
    /// <typeparam name="T">The parameters type.</typeparam>
    public class BuyGroupGenerator<T>
        where T : BuyParametersBase
    {
        /// <summary>
        /// Supplies EndDate, which dates the grouped payment, write-off and tax lines, and
        /// PostPurchasesTo, which picks the account code in the Zero purchase paths. GetChecks
        /// never reads it. The other methods read it only inside their try blocks and mostly during
        /// deferred query enumeration, so a null value surfaces as an error group, and only when a
        /// query actually reads it.
        /// </summary>
        private readonly T _parameters = default(T);

        /// <summary>
        ///   Initializes a new instance of the <see cref="BuyGroupGenerator{T}" /> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public BuyGroupGenerator(T parameters)
        {
            // Stores the reference as given, with no validation. The base-class constraint makes T
            // a reference type, so later changes to the same object's EndDate or PostPurchasesTo
            // are seen by subsequent calls.
            _parameters = parameters;
        }

        /// <summary>
        ///   Gets the cash.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns>GeneralLedgerGroupObject.</returns>
        public GeneralLedgerGroupObject GetCash(List<GlPurchasesAndPaymentsReportInformation> collection)
        {
            // Starts as not ready, with no error text and an empty item list. The ready flag is
            // switched on only after every grouped row has been built, so a half-built group is
            // never returned.
            var group = new GeneralLedgerGroupObject
            {
                TransferedSuccessfully = false,
                IsReadyToTransfer = false,
                ErrorInformation = string.Empty,
                Type = GeneralledgerObjectType.Cash,
                Items = new List<GeneralLedgerObjectBase>()
            };

            try
            {
                // Deferred query: nothing runs until AddRange below enumerates it, which keeps
                // Trim and Sum failures inside the try. The anonymous key makes rows collapse only
                // when default vendor, vendor, payment conversion factor and currency all match by
                // value. Keys are compared untrimmed, so "North" and "North " form two groups that
                // end up with the same trimmed Vendor text.
                var items = from item in collection.Where(item => item.GlType == (int)GeneralledgerObjectType.Cash)
                            group item by new { item.DefaultVendorName, item.VendorName, item.ConversionFactorAtPayment, item.CurrencyCode } into groupedItems
                            select new CashPayment
                            {
                                // Every grouped payment is dated at the period end rather than at
                                // any record date. Amount and ExchangeGainOrLoss are group totals:
                                // rows paying 40 and 60 with gains of 1.5 and -0.5 give Amount 100
                                // and ExchangeGainOrLoss 1. The accounts-payable line items of all
                                // rows are flattened into one list.
                                TransactionDate = _parameters.EndDate,
                                Amount = groupedItems.Sum(a => a.CashAmountPaid),
                                Vendor = groupedItems.Key.VendorName.Trim(),
                                DefaultVendor = groupedItems.Key.DefaultVendorName.Trim(),
                                ConversionFactorAtPayment = groupedItems.Key.ConversionFactorAtPayment,
                                CurrencyCode = groupedItems.Key.CurrencyCode.Trim(),
                                ExchangeGainOrLoss = groupedItems.Sum(i => i.ExchangeGainOrLoss),
                                AccountPayableLineItems = groupedItems.SelectMany(i => i.AccountPayableLineItemInformationList).ToList()
                            };
                // Groups whose cash total nets to zero are dropped, even if their exchange gain or
                // loss or their line items are not zero. For example, rows of 25 and -25 for one
                // key yield no item.
                group.Items.AddRange(items.Where(item => item.Amount != 0));
                // Reached only when the whole query was enumerated without error. An empty or
                // non-matching collection still yields a ready group with no items.
                group.IsReadyToTransfer = true;
                return group;
            }
            catch (Exception e)
            {
                // The error group is a fresh object: this code sets only IsReadyToTransfer and
                // ErrorInformation, so Type and Items keep the class defaults. Anything already
                // added to the first group is discarded.
                return new GeneralLedgerGroupObject { IsReadyToTransfer = false, ErrorInformation = e.Message };
            }
        }

        /// <summary>
        ///   Gets the payment method deductions.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns>GeneralLedgerGroupObject.</returns>
        public GeneralLedgerGroupObject GetPaymentMethodDeductions(List<GlPurchasesAndPaymentsReportInformation> collection)
        {
            // Reads the same Cash and EzCash records that GetCash and GetEzCash read, so the same
            // accounts-payable line items also appear in those groups.
            var group = new GeneralLedgerGroupObject
            {
                TransferedSuccessfully = false,
                IsReadyToTransfer = false,
                ErrorInformation = string.Empty,
                Type = GeneralledgerObjectType.BuyPaymentMethodDeduction,
                Items = new List<GeneralLedgerObjectBase>()
            };

            try
            {
                // First pass, over Cash records, grouped by the same four-part key as GetCash but
                // summing PaymentMethodDeduction instead of the cash paid.
                var items = from item in collection.Where(item => item.GlType == (int)GeneralledgerObjectType.Cash)
                            group item by new { item.DefaultVendorName, item.VendorName, item.ConversionFactorAtPayment, item.CurrencyCode } into groupedItems
                            select new CashPayment
                            {
                                // ExchangeGainOrLoss is fixed at zero here instead of being
                                // summed. Exchange differences for these records are totalled only
                                // in the GetCash and GetEzCash results.
                                TransactionDate = _parameters.EndDate,
                                Amount = groupedItems.Sum(a => a.PaymentMethodDeduction),
                                Vendor = groupedItems.Key.VendorName.Trim(),
                                DefaultVendor = groupedItems.Key.DefaultVendorName.Trim(),
                                ConversionFactorAtPayment = groupedItems.Key.ConversionFactorAtPayment,
                                CurrencyCode = groupedItems.Key.CurrencyCode.Trim(),
                                ExchangeGainOrLoss = 0,
                                AccountPayableLineItems = groupedItems.SelectMany(i => i.AccountPayableLineItemInformationList).ToList()
                            };
                // Cash deductions are added before EZ cash ones, so the list holds every non-zero
                // Cash group first and then the EZ cash groups. Groups whose deductions sum to
                // zero are skipped.
                group.Items.AddRange(items.Where(item => item.Amount != 0));
                // Second pass, identical except that it filters EzCash records. A vendor and
                // currency with both kinds of record therefore produce two separate items, both
                // built as CashPayment.
                var eZCashItems = from item in collection.Where(item => item.GlType == (int)GeneralledgerObjectType.EzCash)
                                  group item by new { item.DefaultVendorName, item.VendorName, item.ConversionFactorAtPayment, item.CurrencyCode } into groupedItems
                                  select new CashPayment
                                  {
                                      TransactionDate = _parameters.EndDate,
                                      Amount = groupedItems.Sum(a => a.PaymentMethodDeduction),
                                      Vendor = groupedItems.Key.VendorName.Trim(),
                                      DefaultVendor = groupedItems.Key.DefaultVendorName.Trim(),
                                      ConversionFactorAtPayment = groupedItems.Key.ConversionFactorAtPayment,
                                      CurrencyCode = groupedItems.Key.CurrencyCode.Trim(),
                                      ExchangeGainOrLoss = 0,
                                      AccountPayableLineItems = groupedItems.SelectMany(i => i.AccountPayableLineItemInformationList).ToList()
                                  };
                group.Items.AddRange(eZCashItems.Where(item => item.Amount != 0));
                group.IsReadyToTransfer = true;
                return group;
            }
            catch (Exception e)
            {
                return new GeneralLedgerGroupObject { IsReadyToTransfer = false, ErrorInformation = e.Message };
            }
        }

        /// <summary>
        ///   Gets the EZ cash.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns>GeneralLedgerGroupObject.</returns>
        public GeneralLedgerGroupObject GetEzCash(List<GlPurchasesAndPaymentsReportInformation> collection)
        {
            var group = new GeneralLedgerGroupObject
            {
                TransferedSuccessfully = false,
                IsReadyToTransfer = false,
                ErrorInformation = string.Empty,
                Type = GeneralledgerObjectType.EzCash,
                Items = new List<GeneralLedgerObjectBase>()
            };

            try
            {
                // Same shape as GetCash, but over EzCash records and producing EzCashPayment
                // items. Cash paid and exchange gain or loss are totalled per default vendor,
                // vendor, payment conversion factor and currency, and each item is dated at
                // EndDate.
                var items = from item in collection.Where(item => item.GlType == (int)GeneralledgerObjectType.EzCash)
                            group item by new { item.DefaultVendorName, item.VendorName, item.ConversionFactorAtPayment, item.CurrencyCode } into groupedItems
                            select new EzCashPayment
                            {
                                TransactionDate = _parameters.EndDate,
                                Amount = groupedItems.Sum(a => a.CashAmountPaid),
                                Vendor = groupedItems.Key.VendorName.Trim(),
                                DefaultVendor = groupedItems.Key.DefaultVendorName.Trim(),
                                ConversionFactorAtPayment = groupedItems.Key.ConversionFactorAtPayment,
                                CurrencyCode = groupedItems.Key.CurrencyCode.Trim(),
                                ExchangeGainOrLoss = groupedItems.Sum(i => i.ExchangeGainOrLoss),
                                AccountPayableLineItems = groupedItems.SelectMany(i => i.AccountPayableLineItemInformationList).ToList()
                            };
                // Zero-total groups are left out, and the group is marked ready only after this
                // enumeration succeeds.
                group.Items.AddRange(items.Where(item => item.Amount != 0));
                group.IsReadyToTransfer = true;
                return group;
            }
            catch (Exception e)
            {
                return new GeneralLedgerGroupObject { IsReadyToTransfer = false, ErrorInformation = e.Message };
            }
        }

        /// <summary>
        ///   Gets the credit-card.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns>GeneralLedgerGroupObject.</returns>
        public GeneralLedgerGroupObject GetCreditCard(List<GlPurchasesAndPaymentsReportInformation> collection)
        {
            var group = new GeneralLedgerGroupObject
            {
                TransferedSuccessfully = false,
                IsReadyToTransfer = false,
                ErrorInformation = string.Empty,
                Type = GeneralledgerObjectType.CreditCard,
                Items = new List<GeneralLedgerObjectBase>()
            };

            try
            {
                // Credit-card records use the same grouping and totals as GetCash. Cash paid and
                // exchange gain or loss are summed per default vendor, vendor, payment conversion
                // factor and currency.
                var items = from item in collection.Where(item => item.GlType == (int)GeneralledgerObjectType.CreditCard)
                            group item by new { item.DefaultVendorName, item.VendorName, item.ConversionFactorAtPayment, item.CurrencyCode } into groupedItems
                            select new EzCashPayment
                            {
                                TransactionDate = _parameters.EndDate,
                                Amount = groupedItems.Sum(a => a.CashAmountPaid),
                                Vendor = groupedItems.Key.VendorName.Trim(),
                                DefaultVendor = groupedItems.Key.DefaultVendorName.Trim(),
                                ConversionFactorAtPayment = groupedItems.Key.ConversionFactorAtPayment,
                                CurrencyCode = groupedItems.Key.CurrencyCode.Trim(),
                                ExchangeGainOrLoss = groupedItems.Sum(i => i.ExchangeGainOrLoss),
                                AccountPayableLineItems = groupedItems.SelectMany(i => i.AccountPayableLineItemInformationList).ToList()
                            };
                // A key whose card payments net to zero contributes no item.
                group.Items.AddRange(items.Where(item => item.Amount != 0));
                group.IsReadyToTransfer = true;
                return group;
            }
            catch (Exception e)
            {
                return new GeneralLedgerGroupObject { IsReadyToTransfer = false, ErrorInformation = e.Message };
            }
        }

        /// <summary>
        ///   Gets the check.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns>GeneralLedgerGroupObject.</returns>
        public GeneralLedgerGroupObject GetChecks(List<GlPurchasesAndPaymentsReportInformation> collection)
        {
            var group = new GeneralLedgerGroupObject
            {
                TransferedSuccessfully = false,
                IsReadyToTransfer = false,
                ErrorInformation = string.Empty,
                Type = GeneralledgerObjectType.Check,
                IsAdjustment = false,
                Items = new List<GeneralLedgerObjectBase>()
            };

            try
            {
                // Checks are not grouped: each Check record with a non-zero CheckAmount becomes
                // its own CheckPayment, so two checks to the same vendor stay separate items. The
                // zero test applies to each record before projection, whereas the grouped methods
                // test the summed total.
                var items = from item in collection.Where(item => item.GlType == (int)GeneralledgerObjectType.Check && item.CheckAmount != 0)
                            select new CheckPayment
                            {
                                // Dated by the check's own date rather than EndDate. Trim is
                                // applied to the account name, GL code, payee, vendor, default
                                // vendor and currency strings, so a null in any of them ends in
                                // the error group.
                                TransactionDate = item.CheckDate,
                                Amount = item.CheckAmount,
                                AccountName = item.CheckAccountName.Trim(),
                                CheckDate = item.CheckDate,
                                GlAccountCode = item.CheckAccountGlAccountCodeValue.Trim(),
                                CheckNumber = item.CheckNumber,
                                PaidToTheOrderOf = item.CheckPayToTheOrderOf.Trim(),
                                ConversionFactorAtPayment = item.ConversionFactorAtPayment,
                                Vendor = item.VendorName.Trim(),
                                DefaultVendor = item.DefaultVendorName.Trim(),
                                CurrencyCode = item.CurrencyCode.Trim(),
                                IsPaidInDefaultCurrency = item.IsPaidInDefaultCurrency,
                                AccountPayableLineItems = item.AccountPayableLineItemInformationList.ToList(),
                                ExchangeGainOrLoss = item.ExchangeGainOrLoss,
                                TotalDollarOfChecksPosted = item.TotalDollarOfChecksPosted
                            };
                // Distinct relies on CheckPayment's own equality. If that is plain reference
                // equality, every new object is distinct and nothing is removed, so duplicate
                // source rows collapse only if CheckPayment compares by value.
                group.Items.AddRange(items.Distinct());
                group.IsReadyToTransfer = true;
                return group;
            }
            catch (Exception e)
            {
                return new GeneralLedgerGroupObject { IsReadyToTransfer = false, ErrorInformation = e.Message };
            }
        }

        /// <summary>
        ///   Gets the purchase object
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="isAdjustment">if set to <c>true</c> [is adjustment].</param>
        /// <param name="postPurchasesBy"></param>
        /// <returns>GeneralLedgerGroupObject.</returns>
        public GeneralLedgerGroupObject GetPurchases(List<GlPurchasesAndPaymentsReportInformation> collection,
                                                     bool isAdjustment = false,
                                                     GlPostPurchasesBy postPurchasesBy = GlPostPurchasesBy.Contract)
        {
            // Type and IsAdjustment follow isAdjustment. The same flag decides which GlType the
            // records must carry, so adjustments and ordinary purchases are never mixed in one
            // group.
            var group = new GeneralLedgerGroupObject
            {
                TransferedSuccessfully = false,
                IsReadyToTransfer = false,
                ErrorInformation = string.Empty,
                Type = isAdjustment ? GeneralledgerObjectType.PurchaceAdjustment : GeneralledgerObjectType.Purchase,
                IsAdjustment = isAdjustment,
                Items = new List<GeneralLedgerObjectBase>()
            };

            // Collects the untaxed and the taxed results so they can be sorted into the group in
            // one step.
            var purchases = new List<PurchaseObject>();
            try
            {
                // The records of the selected purchase type are split on IsItemTaxed into two
                // materialized lists. Each record lands in exactly one list, so no record is
                // counted by both paths.
                var postPurchasesToTaxedItems = collection.Where(i => i.IsItemTaxed && i.GlType == (int)(isAdjustment ? GeneralledgerObjectType.PurchaceAdjustment : GeneralledgerObjectType.Purchase)).ToList();

                var postPurchasesToItems = collection.Where(i => !i.IsItemTaxed && i.GlType == (int)(isAdjustment ? GeneralledgerObjectType.PurchaceAdjustment : GeneralledgerObjectType.Purchase)).ToList();

                // Untaxed records produce PurchaseObjects with an empty TaxCode and an empty
                // TaxCollection.
                if (postPurchasesToItems.Any())
                {
                    // Only Contract and Zero have cases. Any other GlPostPurchasesBy value adds
                    // nothing here or in the taxed switch below, and the method still returns a
                    // ready group with no items.
                    switch (postPurchasesBy)
                    {
                        // Contract posting keys on inventory GL code, class, close conversion
                        // factor, log price, unit, description, vendor, both percentages,
                        // settlement, ticket and posting date. Rows merge only when
                        // TicketItemGrouping treats all of these as equal.
                        case GlPostPurchasesBy.Contract:
                            /// Group by Contract to item
                            var purchaseObject = from item in postPurchasesToItems
                                                 group item by new TicketItemGrouping
                                                 {
                                                     Item = item.InventoryGeneralLedgerIdCode,
                                                     ClassCodeId = item.ClassCodeId,
                                                     Factor = item.ConversionFactorAtClose,
                                                     Cost = item.TicketItemLogPrice,
                                                     UnitOfMeasure = item.TicketItemLogUnitOfMeasure,
                                                     Description = item.InventoryPrintDesctiption,
                                                     Vendor = item.VendorName,
                                                     TicketItemPercentage = item.CommodityPercentage,
                                                     TicketItemCostPercentage = item.CostPercentage,
                                                     SettlementNumber = item.SettlementNumber,
                                                     TicketNumber = item.TicketNumber,
                                                     TransactionDate = item.PostingDate
                                                 } into groupedItems
                                                 select new PurchaseObject
                                                 {
                                                     // Dated by the group's posting date. The description
                                                     // joins the print description and the ticket number
                                                     // with a space, so "Corn" and ticket 1234 give "Corn
                                                     // 1234". Cost is the key's log price, while Amount,
                                                     // Weight and Quantity are group sums. IsValidGlId is
                                                     // false only when the inventory GL code is an empty
                                                     // string.
                                                     TransactionDate = groupedItems.Key.TransactionDate,
                                                     TransferObjectGrouping = GeneralLedgerObjectGrouping.Contracts,
                                                     Item = groupedItems.Key.Item.Trim(),
                                                     ClassCodeId = groupedItems.Key.ClassCodeId,
                                                     Description = groupedItems.Key.Description + " " + groupedItems.Key.TicketNumber,
                                                     UnitOfMeasure = groupedItems.Key.UnitOfMeasure,
                                                     Cost = groupedItems.Key.Cost,
                                                     Amount = groupedItems.Sum(a => a.TicketItemLogExtendedAmount),
                                                     Weight = groupedItems.Sum(w => w.TicketItemLogNetWeight),
                                                     Quantity = groupedItems.Sum(q => q.TicketItemLogQuantity),
                                                     TaxCode = "",
                                                     IsValidGlId = groupedItems.Key.Item != "",
                                                     ExchangeRate = groupedItems.Key.Factor,
                                                     Vendor = groupedItems.Key.Vendor.Trim(),
                                                     TaxCollection = new List<Tax>(),
                                                     SettlementNumber = groupedItems.Key.SettlementNumber
                                                 };
                            // A contract line is kept when its summed weight or quantity is
                            // non-zero. A group with an amount but zero weight and zero quantity
                            // is dropped here, while the Zero path below filters on amount
                            // instead.
                            purchases.AddRange(purchaseObject.Where(i => i.Weight != 0 || i.Quantity != 0));
                            break;

                        // Zero posting ignores price, description and unit. It keys on a
                        // third-party GL code chosen by PostPurchasesTo, with Cost 0, unit "LB"
                        // and percentage 1, so rows that differ only in the ignored fields can
                        // merge under TicketItemGrouping's equality.
                        case GlPostPurchasesBy.Zero:

                            var postToZeroPurchaseObject = from item in postPurchasesToItems
                                                           group item by new TicketItemGrouping
                                                           {
                                                               // Cost_of_Goods_Sold selects the COGS third-party
                                                               // code; any other PostPurchasesTo value falls to the
                                                               // purchases third-party code.
                                                               Item = _parameters.PostPurchasesTo == GlPostPurchasesTo.Cost_of_Goods_Sold
                                                                          ? item.InventoryGlCogsThirdPartyCodeValue
                                                                          : item.InventoryGlPurchasesThirdPartyCodeValue,
                                                               ClassCodeId = item.ClassCodeId,
                                                               Factor = item.ConversionFactorAtClose,
                                                               Cost = 0,
                                                               UnitOfMeasure = "LB",
                                                               Description = "",
                                                               Vendor = item.VendorName,
                                                               TicketItemPercentage = 1,
                                                               SettlementNumber = item.SettlementNumber,
                                                               TicketNumber = item.TicketNumber,
                                                               TransactionDate = item.PostingDate
                                                           } into groupedItems
                                                           select new PurchaseObject
                                                           {
                                                               // The grouping tag follows the same PostPurchasesTo
                                                               // test as the key, and IsValidGlId is set true
                                                               // whatever code was chosen. The description carries
                                                               // only the ticket number, for example "Ticket
                                                               // :1234".
                                                               TransactionDate = groupedItems.Key.TransactionDate,
                                                               TransferObjectGrouping = _parameters.PostPurchasesTo == GlPostPurchasesTo.Cost_of_Goods_Sold
                                                                                            ? GeneralLedgerObjectGrouping.CostOfGoodsSold
                                                                                            : GeneralLedgerObjectGrouping.NotContractOrTicket,
                                                               ClassCodeId = groupedItems.Key.ClassCodeId,
                                                               Item = groupedItems.Key.Item.Trim(),
                                                               Description = "Ticket :" + groupedItems.Key.TicketNumber,
                                                               UnitOfMeasure = groupedItems.Key.UnitOfMeasure,
                                                               Cost = groupedItems.Key.Cost,
                                                               Amount = groupedItems.Sum(a => a.TicketItemLogExtendedAmount),
                                                               Weight = groupedItems.Sum(w => w.TicketItemLogNetWeight),
                                                               Quantity = groupedItems.Sum(q => q.TicketItemLogQuantity),
                                                               TaxCode = "",
                                                               IsValidGlId = true,
                                                               ExchangeRate = groupedItems.Key.Factor,
                                                               Vendor = groupedItems.Key.Vendor.Trim(),
                                                               TaxCollection = new List<Tax>(),
                                                               SettlementNumber = groupedItems.Key.SettlementNumber
                                                           };
                            // Here a line survives only on a non-zero amount, so weight or
                            // quantity alone does not keep it.
                            purchases.AddRange(postToZeroPurchaseObject.Where(i => i.Amount != 0));
                            break;
                    }
                }

                // Taxed records build PurchaseObjects that carry a generated Id and the Tax lines
                // tied to that Id.
                if (postPurchasesToTaxedItems.Any())
                {
                    switch (postPurchasesBy)
                    {
                        // Contract posting splits taxed records by TicketItemId and then by
                        // TaxCode, so a purchase line never mixes ticket items or tax codes. The
                        // trailing Select calls pass the groups through unchanged.
                        case GlPostPurchasesBy.Contract:
                            /// By Ticket Item ID then by the tax code
                            foreach (var items in postPurchasesToTaxedItems.GroupBy(items => items.TicketItemId).Select(groupedItems => groupedItems))
                            {
                                // Within one ticket item each tax code is handled on its own, so a
                                // ticket item with two tax codes yields separate purchase lines
                                // per code.
                                foreach (var ticketItemTaxGrouping in items.GroupBy(items => items.TaxCode)
                                                                           .Select(groupedItems => groupedItems))
                                {
                                    /// Create the actual item
                                    var purchaseObject = from item in ticketItemTaxGrouping.OrderByDescending(
                                        item => item.TicketItemLogActionDateTime)
                                                         group item by new TicketItemGrouping
                                                         {
                                                             // Rows are ordered newest action first before
                                                             // grouping, which fixes the order of the groups, of
                                                             // the rows inside each group, and so of the
                                                             // flattened tax entries. The final sort by Item and
                                                             // Cost later decides the item order; this order only
                                                             // breaks ties.
                                                             Item = item.InventoryGeneralLedgerIdCode,
                                                             ClassCodeId = item.ClassCodeId,
                                                             Factor = item.ConversionFactorAtClose,
                                                             Cost = item.TicketItemLogPrice,
                                                             UnitOfMeasure = item.TicketItemLogUnitOfMeasure,
                                                             Description = item.InventoryPrintDesctiption,
                                                             Vendor = item.VendorName,
                                                             TicketItemPercentage = item.CommodityPercentage,
                                                             TicketItemCostPercentage = item.CostPercentage,
                                                             SettlementNumber = item.SettlementNumber,
                                                             TicketNumber = item.TicketNumber,
                                                             TransactionDate = item.PostingDate
                                                         } into groupedItems
                                                         select new
                                                         {
                                                             // Each group is paired with a fresh Guid in a
                                                             // deferred query. The Guid is read twice from the
                                                             // same pair, as the item Id and as the Tax lines'
                                                             // ItemId, which links them. The result is enumerated
                                                             // once by AddRange; a second enumeration would
                                                             // create new Guids.
                                                             @group = groupedItems,
                                                             id = Guid.NewGuid()
                                                         };
                                    /// Create with taxes
                                    var purchaseObjectWithTaxes = purchaseObject.Select(a =>
                                            new PurchaseObject
                                            {
                                                TransactionDate = a.group.Key.TransactionDate,
                                                Id = a.id.ToString(),
                                                TransferObjectGrouping = GeneralLedgerObjectGrouping.Contracts,
                                                Item = a.group.Key.Item.Trim(),
                                                ClassCodeId = a.group.Key.ClassCodeId,
                                                UnitOfMeasure = a.group.Key.UnitOfMeasure,
                                                Cost = a.group.Key.Cost,
                                                Amount = a.group.Sum(d => d.TicketItemLogExtendedAmount),
                                                Weight = a.group.Sum(w => w.TicketItemLogNetWeight),
                                                Quantity = a.group.Sum(q => q.TicketItemLogQuantity),
                                                TaxCode =
                                                    a.group.Select(t => t.TaxCode).FirstOrDefault(),
                                                Description = a.group.Key.Description + " Ticket :" + a.group.Key.TicketNumber,
                                                IsValidGlId = a.group.Key.Item != "",
                                                ExchangeRate = a.group.Key.Factor,
                                                Vendor = a.group.Key.Vendor.Trim(),
                                                TaxCollection = GetTicketItemTaxGrouping(a.group, a.id).ToList(),
                                                SettlementNumber = a.group.Key.SettlementNumber
                                            });
                                    // TaxCode above takes the first row's code, which the whole
                                    // group shares because of the outer TaxCode split. A line is
                                    // kept if its amount or quantity is non-zero or it has any Tax
                                    // line, even one whose rounded amount is zero.
                                    purchases.AddRange(purchaseObjectWithTaxes.Where(i => i.Amount != 0 || i.Quantity != 0 || i.TaxCollection.Any()));
                                }
                            }
                            break;

                        // Zero posting groups taxed records by TaxCode across all ticket items at
                        // once, not per TicketItemId. Rows of different ticket items with the same
                        // tax code and third-party key can therefore share one line and one set of
                        // Tax lines.
                        case GlPostPurchasesBy.Zero:

                            foreach (var ticketItemTaxGrouping in postPurchasesToTaxedItems.GroupBy(items => items.TaxCode)
                                                                                           .Select(groupedItems => groupedItems))
                            {
                                /// Create the actual item
                                var purchaseObject = from item in ticketItemTaxGrouping.OrderByDescending(
                                    item => item.TicketItemLogActionDateTime)
                                                     group item by new TicketItemGrouping
                                                     {
                                                         // Uses the same third-party code choice and fixed
                                                         // Cost 0, unit "LB" and percentage 1 as the untaxed
                                                         // Zero path. The percentage of 1 makes
                                                         // GetTicketItemTaxGrouping round the tax totals
                                                         // without scaling them.
                                                         Item = _parameters.PostPurchasesTo == GlPostPurchasesTo.Cost_of_Goods_Sold
                                                                    ? item.InventoryGlCogsThirdPartyCodeValue
                                                                    : item.InventoryGlPurchasesThirdPartyCodeValue,
                                                         ClassCodeId = item.ClassCodeId,
                                                         Factor = item.ConversionFactorAtClose,
                                                         Cost = 0,
                                                         UnitOfMeasure = "LB",
                                                         Description = "",
                                                         Vendor = item.VendorName,
                                                         TicketItemPercentage = 1,
                                                         SettlementNumber = item.SettlementNumber,
                                                         TicketNumber = item.TicketNumber,
                                                         TransactionDate = item.PostingDate
                                                     } into groupedItems
                                                     select new
                                                     {
                                                         // As in the Contract path, this Guid becomes both
                                                         // the purchase Id and the ItemId of its Tax lines.
                                                         // It stays consistent only because the result is
                                                         // enumerated once.
                                                         @group = groupedItems,
                                                         id = Guid.NewGuid()
                                                     };
                                /// Create with taxes
                                var purchaseObjectWithTaxes = purchaseObject.Select(a =>
                                        new PurchaseObject
                                        {
                                            TransactionDate = a.group.Key.TransactionDate,
                                            Id = a.id.ToString(),
                                            TransferObjectGrouping = _parameters.PostPurchasesTo == GlPostPurchasesTo.Cost_of_Goods_Sold
                                                                         ? GeneralLedgerObjectGrouping.CostOfGoodsSold
                                                                         : GeneralLedgerObjectGrouping.NotContractOrTicket,
                                            Item = a.group.Key.Item.Trim(),
                                            ClassCodeId = a.group.Key.ClassCodeId,
                                            UnitOfMeasure = "LB",
                                            Cost = 0,
                                            Amount = a.group.Sum(d => d.TicketItemLogExtendedAmount),
                                            Weight = a.group.Sum(w => w.TicketItemLogNetWeight),
                                            Quantity = a.group.Sum(q => q.TicketItemLogQuantity),
                                            TaxCode =
                                                a.group.Select(t => t.TaxCode).FirstOrDefault(),
                                            Description = "Ticket :" + a.group.Key.TicketNumber,
                                            IsValidGlId = true,
                                            ExchangeRate = a.group.Key.Factor,
                                            Vendor = a.group.Key.Vendor.Trim(),
                                            TaxCollection = GetTicketItemTaxGrouping(a.group, a.id).ToList(),
                                            SettlementNumber = a.group.Key.SettlementNumber
                                        });
                                // Kept on a non-zero amount or any Tax line. Unlike the taxed
                                // Contract path, quantity alone does not keep a line.
                                purchases.AddRange(purchaseObjectWithTaxes.Where(i => i.Amount != 0 || i.TaxCollection.Any()));
                            }
                            break;
                    }
                }
                // Untaxed and taxed lines are merged and ordered by trimmed GL code, then unit
                // cost. OrderBy is stable, so lines with equal code and cost keep the order they
                // were added in, untaxed before taxed.
                group.Items.AddRange(purchases
                                      .OrderBy(i => i.Item).ThenBy(i => i.Cost));
                // Set even when no records matched or postPurchasesBy had no case, giving a ready
                // group with no items.
                group.IsReadyToTransfer = true;
                return group;
            }
            catch (Exception e)
            {
                // Any exception, including a null string reaching Trim, discards the partial
                // purchases list.
                return new GeneralLedgerGroupObject { IsReadyToTransfer = false, ErrorInformation = e.Message };
            }
        }

        /// <summary>
        ///   Gets the ticket item tax grouping.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="id">The id.</param>
        /// <returns>IEnumerable&lt;Tax&gt;.</returns>
        private IEnumerable<Tax> GetTicketItemTaxGrouping(IGrouping<TicketItemGrouping, GlPurchasesAndPaymentsReportInformation> items, Guid id)
        {
            // Flattens the tax entries of every record in the group and merges entries with the
            // same account code and tax code. Each total is scaled by the group's
            // TicketItemPercentage and then rounded to two places away from zero. For example,
            // entries of 1.00 and 1.25 with a percentage of 0.5 give 2.25 × 0.5 = 1.125, stored as
            // 1.13. Every Tax is dated at EndDate, gets the caller's Guid as ItemId, and is
            // produced lazily until the callers' ToList.
            return items.SelectMany(i => i.TicketItemTaxCollection)
                        .GroupBy(tax => new {tax.AccountCode, tax.TaxCode})
                        .Select(groupedTax => new Tax
                        {
                            TransactionDate = _parameters.EndDate,
                            ItemId = id,
                            Code = groupedTax.Key.TaxCode,
                            Amount = Math.Round(groupedTax.Sum(t => t.TaxAmount) * items.Key.TicketItemPercentage, 2, MidpointRounding.AwayFromZero),
                            Account = groupedTax.Key.AccountCode
                        });
        }

        /// <summary>
        ///   Gets the write-off object
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns>GeneralLedgerGroupObject.</returns>
        public GeneralLedgerGroupObject GetWriteOffs(List<GlPurchasesAndPaymentsReportInformation> collection)
        {
            var group = new GeneralLedgerGroupObject
            {
                TransferedSuccessfully = false,
                IsReadyToTransfer = false,
                ErrorInformation = string.Empty,
                Type = GeneralledgerObjectType.WriteOff,
                Items = new List<GeneralLedgerObjectBase>()
            };

            try
            {
                // Write-off records are grouped by the same four-part key as the cash methods,
                // with WriteOffAmountPaid and exchange gain or loss summed per group.
                var items = from item in collection.Where(item => item.GlType == (int)GeneralledgerObjectType.WriteOff)
                            group item by new { item.DefaultVendorName, item.VendorName, item.ConversionFactorAtPayment, item.CurrencyCode } into groupedItems
                            select new WriteOffPayment
                            {
                                // Vendor and DefaultVendor are copied from the key without Trim,
                                // so any surrounding spaces carry into the item, while
                                // CurrencyCode is trimmed. A null currency code therefore ends in
                                // the error group, while null vendor names pass through.
                                TransactionDate = _parameters.EndDate,
                                Amount = groupedItems.Sum(a => a.WriteOffAmountPaid),
                                Vendor = groupedItems.Key.VendorName,
                                DefaultVendor = groupedItems.Key.DefaultVendorName,
                                ConversionFactorAtPayment = groupedItems.Key.ConversionFactorAtPayment,
                                CurrencyCode = groupedItems.Key.CurrencyCode.Trim(),
                                ExchangeGainOrLoss = groupedItems.Sum(i => i.ExchangeGainOrLoss),
                                AccountPayableLineItems = groupedItems.SelectMany(i => i.AccountPayableLineItemInformationList).ToList()
                            };
                // Write-off groups that net to zero are omitted before the group is marked ready.
                group.Items.AddRange(items.Where(item => item.Amount != 0));
                group.IsReadyToTransfer = true;
                return group;
            }
            catch (Exception e)
            {
                return new GeneralLedgerGroupObject { IsReadyToTransfer = false, ErrorInformation = e.Message };
            }
        }
    }
}
