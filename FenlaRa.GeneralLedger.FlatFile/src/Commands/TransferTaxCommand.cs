/*
 * Collects the tax lines of every receipt and vendor-invoice group in the transfer args, sums them
 * per tax code, account and transaction date, and appends each total to the flat file as one or
 * two rows. Execute casts Args to FlatFileBuyArgs. Build filters the groups, GetGroupedTaxTotals
 * and GetFlattenedPurchaseTaxes gather and merge the taxes, and GenerateTaxes writes each merged
 * total. Every write reads and sets the HasFileBeenCleared and HasHeaderBeenCreated flags on the
 * shared FlatFileBuyArgs, so what one write sees depends on the writes that ran before it on the
 * same args.
 */
namespace FenlaRa.GeneralLedger.FlatFile.Commands
{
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

    public class TransferTaxCommand : ICommandFactory<ArgsBase>, ICommand
    {
        const string NAME = "TransferTaxCommand";
        const string DESCRIPTION = "Transfers tax into a flat file.";

        public ArgsBase Args { get; private set; }

        public FlatFileBuyArgs FlatFileBuyArgs { get; set; }

        public string CommandName
        {
            get { return NAME; }
        }

        public string CommandDescription
        {
            get { return DESCRIPTION; }
        }

        /// <summary>
        /// Returns a new instance that carries the given args; the instance this is called on keeps
        /// no args of its own.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferTaxCommand
            {
                Args = args
            };
        }
        
        public void Execute()
        {
            // Args is typed as ArgsBase, so `as` yields null for any other args type and Execute
            // then does nothing.
            this.FlatFileBuyArgs = this.Args as FlatFileBuyArgs;

            if (this.FlatFileBuyArgs != null)
            {
                this.Build();
            }
        }

        private void Build()
        {
            var purchases =
                this.FlatFileBuyArgs.TransferGroupObjects.Where(
                    o =>
                        o.Type == (GeneralledgerObjectType.Receipt)
                        || o.Type == (GeneralledgerObjectType.VendorInvoice)).ToList();

            // With no receipts or vendor invoices, this returns before a "Tax" log element is
            // created, so the log has no tax section.
            if (!purchases.Any())
            {
                return;
            }

            var logger = LogHelper.CreateGlObjectElement(
                this.FlatFileBuyArgs.Log, 
                "Tax");

            // The merged totals are what gets written, not the individual purchase taxes: there is
            // one file write and one log item per code, account and date combination.
            var groupedTaxTotals = this.GetGroupedTaxTotals(purchases);

            foreach (var groupedTaxTotal in groupedTaxTotals)
            {
                var taxSuccess = this.GenerateTaxes(groupedTaxTotal);

                var logItem = LogHelper.CreateItemElement(
                    logger, 
                    groupedTaxTotal.Code);

                // The logged amount is the absolute value, so a total of -6 is logged as 6; the
                // sign only decides the debit or credit side in GenerateTaxes.
                logItem.AddChildToElement(
                    "Details",
                    new Dictionary<string, string>
                    {
                        {
                            "Amount", Math.Abs(groupedTaxTotal.Amount)
                                .ToString(CultureInfo.InvariantCulture)
                        },
                    });

                LogHelper.LogSuccess(logItem, taxSuccess);
            }

            // The group element is logged as successful whatever the per-total results; a failed
            // total shows only on its own item element.
            LogHelper.LogSuccess(logger, true);
        }

        private bool GenerateTaxes(Tax tax)
        {
            try
            {
                // A positive total debits the tax account, and a zero or negative total credits
                // it.
                var isDebit = tax.Amount > decimal.Zero;

                var row = new Helpers.Row(
                    this.FlatFileBuyArgs,
                    Objects.Enumerations.GeneralledgerObjectType.GlobalDiscount);

                var rows = new List<RowInformation>
                {
                    row.Get<Tax>(tax, isDebit, tax.Account)
                };

                // In double-entry mode a balancing row on the opposite side goes to the
                // accounts-payable account, e.g. a total of 6 gives a debit row on tax.Account and
                // a credit row on AccountsPayableAccountCode.
                if (this.FlatFileBuyArgs.IsDoubleEntry)
                {
                    rows.Add(row.Get<Tax>(tax, !isDebit, this.FlatFileBuyArgs.AccountsPayableAccountCode));
                }

                var fileName = FileHelper.GetFullFilePath(this.FlatFileBuyArgs);

                using (var csvWriter = new CsvWriter(fileName, this.FlatFileBuyArgs.HasFileBeenCleared))
                {
                    csvWriter.Generate(
                        rows, 
                        this.FlatFileBuyArgs.Delimiter, 
                        this.FlatFileBuyArgs.IncludeHeaders,
                        this.FlatFileBuyArgs.HasHeaderBeenCreated);

                    // rows always holds at least one entry here, so the header flag is set after
                    // the first write and later writes receive HasHeaderBeenCreated as true.
                    if (rows.Count > 0)
                    {
                        this.FlatFileBuyArgs.HasHeaderBeenCreated = true;
                    }

                    // Later writers opened with this same args receive true for the cleared flag.
                    this.FlatFileBuyArgs.HasFileBeenCleared = true;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public List<Tax> GetGroupedTaxTotals(IEnumerable<GeneralLedgerGroupObject> purchases)
        {
            var taxes = new List<Tax>();

            List<Tax> groupedTaxes;

            IEnumerable<Tax> flattenedPurchaseTaxes;

            foreach (var purchase in purchases)
            {
                flattenedPurchaseTaxes = this.GetFlattenedPurchaseTaxes(purchase);
                taxes.AddRange(flattenedPurchaseTaxes);
            }

            // Example: taxes {VAT, 2100, day D, 10} and {VAT, 2100, day D, -4} collapse into one
            // Tax with Amount 6, while a different date keeps them apart. Only these four
            // properties are set on the merged Tax.
            groupedTaxes = 
                taxes.GroupBy(
                    t => new
                    {
                        t.Code,
                        t.Account,
                        t.TransactionDate,
                    })
                    .Select(
                        t => new Tax
                        {
                            TransactionDate = t.Key.TransactionDate, 
                            Code = t.Key.Code,
                            Account = t.Key.Account,
                            Amount = t.Sum(item => item.Amount),
                        })
                    .ToList();

            return groupedTaxes;
        }

        public IEnumerable<Tax> GetFlattenedPurchaseTaxes(GeneralLedgerGroupObject purchaseGroup)
        {
            var taxes = new List<Tax>();

            // Items that are not PurchaseObject are skipped; each purchase's TaxCollection entries
            // are appended unchanged and are summed later by the grouping.
            foreach (var item in from item in purchaseGroup.Items let purchase = item as PurchaseObject where purchase != null select item)
            {
                taxes.AddRange(((PurchaseObject)(item)).TaxCollection);
            }

            return taxes;
        }

        private XElement CreateTaxElement(XDocument xDoc)
        {
            xDoc.AddChildToElement(
                "GLObject",
                new Dictionary<string, string> { { "Name", "Taxes" } });

            return xDoc.GetElementByAttribute("Name", "Taxes");
        }
    }
}
