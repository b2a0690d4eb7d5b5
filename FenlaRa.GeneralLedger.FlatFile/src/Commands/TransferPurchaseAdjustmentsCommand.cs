/*
 * Writes the purchase adjustment group from the shared flat-file buy arguments into a delimited
 * file and records each purchase in an XML log. Execute casts the arguments and calls Build. Build
 * picks the first adjustment group, buckets its purchases by exchange rate and vendor, and turns
 * each purchase into rows through GeneratePurchaseAdjustments. That method files the purchase
 * under a GLItem log element and derives the row direction. Build then writes all rows and updates
 * the header and clearing flags on the shared arguments, which later commands using the same
 * arguments read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FenlaRa.GeneralLedger.FlatFile.Helpers;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.GeneralLedger.Objects.Interfaces;

namespace FenlaRa.GeneralLedger.FlatFile.Commands
{
    public class TransferPurchaseAdjustmentsCommand : ICommandFactory<ArgsBase>, ICommand
    {
        #region Constants
        private const string NAME = "TransferPurchaseAdjustmentsCommand";
        private const string DESCRIPTION = "Transfers purchase adjustments into a flat file.";
        private const string OBJECTNAME = "Purchase Adjustments";
        #endregion

        #region Properties
        #region Arguments
        public ArgsBase Args { get; private set; }
        public FlatFileBuyArgs FlatFileBuyArgs { get; set; }
        #endregion

        #region Informational
        public string CommandName
        {
            get { return NAME; }
        }

        public string CommandDescription
        {
            get { return DESCRIPTION; }
        }
        #endregion
        #endregion

        #region Methods
        #region Public
        /// <summary>
        /// Each call returns a new command bound to the given arguments, and the instance it is
        /// called on keeps its own Args unchanged.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferPurchaseAdjustmentsCommand { Args = args };
        }

        /// <summary>
        /// For any argument type other than FlatFileBuyArgs the as-cast yields null, so nothing is
        /// written or logged.
        /// </summary>
        public void Execute()
        {
            FlatFileBuyArgs = Args as FlatFileBuyArgs;

            if (FlatFileBuyArgs != null)
            {
                Build();
            }
        }
        #endregion

        #region Private
        private void Build()
        {
            // Only the first group of the adjustment type is processed; with none, the method
            // returns before any log element or file is touched.
            var groups =
                FlatFileBuyArgs.TransferGroupObjects.Where(
                    items => items.Type == GeneralledgerObjectType.PurchaseAdjustmentObject).FirstOrDefault();

            if (groups == null)
            {
                return;
            }

            var logElement = LogHelper.CreateGlObjectElement(FlatFileBuyArgs.Log, OBJECTNAME);

            // Buckets are ordered by rate ascending; OrderBy is stable, so two vendors with the
            // same rate keep their first-seen order, and purchases inside a bucket keep input
            // order.
            var itemPurchases =
                from po in groups.Items.Select(i => i as PurchaseObject)
                group po by new
                               {
                                   po.ExchangeRate,
                                   po.Vendor
                               }
                into i
                orderby i.Key.ExchangeRate
                select i;

            var builder = new List<RowInformation>();


            foreach (var ip in itemPurchases)
            {
                foreach (var ipi in ip)
                {


                    var item =   GeneratePurchaseAdjustments(ip.Key.Vendor, ip.Key.ExchangeRate.ToString(CultureInfo.InvariantCulture), ipi, logElement);
                    // A purchase that threw contributes an empty list, so the remaining purchases
                    // are still written.
                    builder.AddRange(item);
                }
            }



            var flatFileFileName = FileHelper.GetFullFilePath(FlatFileBuyArgs);

            try
            {
                // HasFileBeenCleared is read before this command sets it, so only the first
                // command sharing these arguments passes false.
                using (var generator = new CsvWriter(flatFileFileName, FlatFileBuyArgs.HasFileBeenCleared))
                {
                    generator.Generate(builder, FlatFileBuyArgs.Delimiter, FlatFileBuyArgs.IncludeHeaders, FlatFileBuyArgs.HasHeaderBeenCreated);

                    // The header flag flips only when rows were written, so an empty result leaves
                    // the header state for the next command as it was.
                    if (builder.Count > 0)
                    {
                        FlatFileBuyArgs.HasHeaderBeenCreated = true;
                    }

                    FlatFileBuyArgs.HasFileBeenCleared = true;
                }

                LogHelper.LogSuccess(logElement, true);
                // Group success reflects only the file write; per-purchase failures were already
                // caught and show in each purchase's Success flag.
                groups.TransferedSuccessfully = true;
            }
            catch
            {
                LogHelper.LogSuccess(logElement, false);
                groups.TransferedSuccessfully = false;
            }
        }

        private IEnumerable<RowInformation> GeneratePurchaseAdjustments(string vendor, string exchangeRate, PurchaseObject purchase, System.Xml.Linq.XElement element)
        {
            List<RowInformation> result;

            try
            {
                var itemElement = CreatePurchaseItemElement(vendor, exchangeRate, purchase, element);
                result = new List<RowInformation>();

                // The logged quantity falls back to Weight when Quantity is zero and drops the
                // sign: Quantity 0 and Weight -2.5 log 2.5.
                XmlHelper.AddChildToElement(itemElement, "Details", new Dictionary<string, string>
                                                                        {
                                                                            { "Cost", purchase.Cost.ToString(CultureInfo.InvariantCulture) },
                                                                            { "Quantity", purchase.Quantity == 0 ? Math.Abs(purchase.Weight).ToString(CultureInfo.InvariantCulture) : Math.Abs(purchase.Quantity).ToString(CultureInfo.InvariantCulture) },
                                                                            { "Amount", Math.Abs(purchase.Amount).ToString(CultureInfo.InvariantCulture) },
                                                                            { "TaxCode", purchase.TaxCode ?? "" }
                                                                        });

                // A positive amount counts as a sale; at zero amount the sign of Quantity decides,
                // or of Weight when Quantity is zero. Amount -5 gives false; Amount 0, Quantity 0,
                // Weight 2 gives true; Amount 0, Quantity -3 gives false.
                var isSale = purchase.Amount > 0 || purchase.Amount == 0 && (purchase.Quantity == 0 ? purchase.Weight >= 0 : purchase.Quantity >= 0);

                var row = new Row(FlatFileBuyArgs, GeneralledgerObjectType.PurchaseAdjustmentObject);

                // Double entry writes a balancing pair, the item row with isSale and the accounts
                // payable row with the opposite flag.
                if (FlatFileBuyArgs.IsDoubleEntry)
                {
                    result.Add(row.Get<PurchaseObject>(purchase, isSale, purchase.Item, null));
                    result.Add(row.Get<PurchaseObject>(purchase, !isSale, FlatFileBuyArgs.AccountsPayableAccountCode, null));
                }
                else
                {
                    result.Add(row.Get<PurchaseObject>(purchase, isSale, purchase.Item, null));
                }

                purchase.Success = true;
                return result;

            }
            catch (Exception)
            {
                purchase.Success = false;
            }

            return new List<RowInformation>();
        }

        /// <summary>
        /// Adds a GLItem keyed by item, cost, factor and vendor when absent, then fetches it by the
        /// same four values, so purchases sharing all four collect their Details under one element.
        /// </summary>
        private System.Xml.Linq.XElement CreatePurchaseItemElement(string vendor, string exchangeRate, PurchaseObject purchase, System.Xml.Linq.XElement element)
        {
            XmlHelper.AddChildToElementIfNotFound(element, "GLItem", new Dictionary<string, string>
                                                                         {
                                                                             { "Name", purchase.Item },
                                                                             { "Cost", purchase.Cost.ToString(CultureInfo.InvariantCulture) },
                                                                             { "Factor", exchangeRate},
                                                                             { "Vendor", vendor}
                                                                         });

            return
                XmlHelper.GetElementByAttributes(element, new List<KeyValuePair<string, string>>
                                                              {
                                                                  new KeyValuePair<string, string>("Name", purchase.Item),
                                                                  new KeyValuePair<string, string>("Cost", purchase.Cost.ToString(CultureInfo.InvariantCulture)),
                                                                  new KeyValuePair<string, string>("Factor", exchangeRate),
                                                                  new KeyValuePair<string, string>("Vendor", vendor)
                                                              });
        }
        #endregion
        #endregion
    }
}
