/*
 * Writes the purchase group from the shared flat-file buy arguments into a delimited file and logs
 * each purchase as XML. Build selects the first purchase group, buckets purchases by exchange rate
 * and vendor in ascending rate order, and asks GeneratePurchase for each purchase's rows.
 * GeneratePurchase logs the purchase under a GLItem element from CreatePurchaseItemElement and
 * chooses the direction of its rows. The collected rows go to CsvWriter in one pass, and the
 * header and clearing flags written back to the shared arguments shape how the next command
 * sharing them writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using FenlaRa.GeneralLedger.FlatFile.Helpers;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.GeneralLedger.Objects.Interfaces;

namespace FenlaRa.GeneralLedger.FlatFile.Commands
{
    public class TransferPurchasesCommand : ICommandFactory<ArgsBase>, ICommand
    {
        #region Constants
        private const string NAME = "TransferPurchasesCommand";
        private const string DESCRIPTION = "Transfers purchase into a flat file.";
        private const string OBJECTNAME = "Purchases";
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
        /// Builds a fresh command holding the supplied arguments rather than reusing this instance.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferPurchasesCommand { Args = args };
        }

        public void Execute()
        {
            // Execute silently does nothing unless Args really is FlatFileBuyArgs.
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
            var groups =
                FlatFileBuyArgs.TransferGroupObjects.Where(
                    items => items.Type == GeneralledgerObjectType.PurchaseObject).FirstOrDefault();

            // A missing group or an empty one ends the run before any log element is created or
            // the file is opened.
            if (groups == null || !groups.Items.Any())
            {
                return;
            }

            var logElement = LogHelper.CreateGlObjectElement(FlatFileBuyArgs.Log, OBJECTNAME);

            var builder = new List<RowInformation>();

            // The grouping key pairs exchange rate with vendor, so one vendor at two rates forms
            // two buckets, visited in ascending rate order.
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

            foreach (var ip in itemPurchases)
            {
                foreach (var ipi in ip)
                {
                    // The rate is formatted with the invariant culture, so the Factor attribute
                    // uses a dot decimal separator whatever the machine culture.
                    var items =  GeneratePurchase(ip.Key.Vendor, ip.Key.ExchangeRate.ToString(CultureInfo.InvariantCulture), ipi, logElement);
                    // Failed purchases yield an empty list here, so one bad purchase does not stop
                    // the others.
                    builder.AddRange(items);
                }
            }

            try
            {
                // Path resolution sits inside the try, so a failure there also marks the group as
                // not transferred instead of propagating.
                var flatFileFileName = FileHelper.GetFullFilePath(FlatFileBuyArgs);

                using (var generator = new CsvWriter(flatFileFileName, FlatFileBuyArgs.HasFileBeenCleared))
                {
                    generator.Generate(builder, FlatFileBuyArgs.Delimiter, FlatFileBuyArgs.IncludeHeaders, FlatFileBuyArgs.HasHeaderBeenCreated);

                    // An empty row list keeps HasHeaderBeenCreated as it was, leaving the header
                    // to the next command that writes rows.
                    if (builder.Count > 0)
                    {
                        FlatFileBuyArgs.HasHeaderBeenCreated = true;
                    }

                    // Set after the first write, so later commands sharing these arguments pass
                    // true to the writer.
                    FlatFileBuyArgs.HasFileBeenCleared = true;
                }

                LogHelper.LogSuccess(logElement, true);
                groups.TransferedSuccessfully = true;
            }
            catch
            {
                LogHelper.LogSuccess(logElement, false);
                groups.TransferedSuccessfully = false;
            }
        }

        /// <summary>
        /// Produces one row, or two under double entry, for a purchase; any exception yields an
        /// empty list with purchase.Success set to false.
        /// </summary>
        private IEnumerable<RowInformation> GeneratePurchase(string vendor, string exchangeRate, PurchaseObject purchase, XElement element)
        {
            List<RowInformation> result;

            try
            {
                var itemElement = CreatePurchaseItemElement(vendor, exchangeRate, purchase, element);
                result = new List<RowInformation>();

                XmlHelper.AddChildToElement(itemElement, "Details", new Dictionary<string, string>
                                                                        {
                                                                            { "Cost", purchase.Cost.ToString(CultureInfo.InvariantCulture) },
                                                                            { "Quantity", purchase.Quantity == 0 ? Math.Abs(purchase.Weight).ToString(CultureInfo.InvariantCulture) : Math.Abs(purchase.Quantity).ToString(CultureInfo.InvariantCulture) },
                                                                            { "Amount", Math.Abs(purchase.Amount).ToString(CultureInfo.InvariantCulture) },
                                                                            { "TaxCode", purchase.TaxCode ?? "" }
                                                                        });


                // && binds tighter than ||, so zero-amount purchases fall through to the quantity
                // or weight sign: Amount 3 gives true, Amount 0 with Quantity 0 and Weight -1
                // gives false.
                var isSale = purchase.Amount > 0 || purchase.Amount == 0 && (purchase.Quantity == 0 ? purchase.Weight >= 0 : purchase.Quantity >= 0);

                var row = new Row(FlatFileBuyArgs, GeneralledgerObjectType.PurchaseObject);

                // The second row posts the same purchase to the accounts payable account with the
                // inverted flag, so the pair offsets; otherwise only the item row is written.
                if (FlatFileBuyArgs.IsDoubleEntry)
                {
                    result.Add(row.Get<PurchaseObject>(purchase, isSale, purchase.Item, null));
                    result.Add(row.Get<PurchaseObject>(purchase, !isSale, FlatFileBuyArgs.AccountsPayableAccountCode, null));
                }
                else
                {
                    result.Add(row.Get<PurchaseObject>(purchase, isSale, purchase.Item, null));
                }
                
                // Success is set only after every row was built, so a throw in Row.Get leaves it
                // false.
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
        /// Creates the GLItem only when absent, then looks it up by the same item, cost, factor and
        /// vendor values, so repeated purchases with those values share one element and each adds
        /// its own Details.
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
