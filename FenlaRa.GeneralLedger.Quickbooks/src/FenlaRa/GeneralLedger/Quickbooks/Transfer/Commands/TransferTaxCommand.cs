/*
 * Posts purchase sales-tax totals to QuickBooks as journal entries when taxes go to a separate
 * account. Transfer gathers the Purchase and PurchaseAdjustment groups, flattens every purchase's
 * taxes and stamps each with its vendor. It then sums them per code, account, date and vendor.
 * Each total becomes a two-line journal entry on its own SDKBatch, run at once, so one failing
 * total leaves the others posted. Results go under a "Tax" GLObject in the log, with one child per
 * total named by its tax code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    public class TransferTaxCommand : ICommand, ICommandFactory<ArgsBase>
    {
        private const string NAME = "TransferTaxCommand";
        private const string DESCRIPTION = "";

        public ArgsBase Args { get; set; }

        public QuickbookArgs QuickbookArgs { get; set; }

        public string CommandName
        {
            get { return NAME; }
        }

        public string CommandDescription
        {
            get { return DESCRIPTION; }
        }

        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferTaxCommand
            {
                Args = args
            };
        }

        public void Execute()
        {
            QuickbookArgs = Args as QuickbookArgs;
            if (QuickbookArgs != null)
            {
                // When taxes are not posted to a separate account, this command does nothing and
                // writes no log.
                if (QuickbookArgs.AreTaxesPostedToSeparateAccount)
                {
                    Transfer();
                }
            }
        }

        private void Transfer()
        {
            //Selection
            var purchaseGroups =
                QuickbookArgs.TransferGroupObjects.Where(o => o.Type == GeneralledgerObjectType.Purchase
                    || o.Type == GeneralledgerObjectType.PurchaseAdjustment)
                .ToList();

            // No purchase groups means no "Tax" log element either.
            if (!purchaseGroups.Any())
            {
                return;
            }

            //Setup Log
            XElement log = CreateGlObjectElement(QuickbookArgs.Log.Root, "Tax");

            //Post
            List<Tax> taxes = GetGroupedTaxTotals(purchaseGroups);
            // Each total is posted and logged on its own. The Tax element is then marked
            // successful whatever their outcomes, so failures show only on its children.
            foreach (Tax tax in taxes)
            {
                //Setup Log
                XElement logItem = CreateGlObjectElement(log, tax.Code);
                try
                {
                    // A new batch per total keeps each journal entry independent of the others'
                    // success.
                    SDKBatch sdk = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                    Interop.QBFC13.IJournalEntryAdd journal = sdk.MsgSet.AppendJournalEntryAddRq();

                    journal.Memo.SetValue("FenlaRa Tax");
                    // Totals with no date are posted with the current local date and time.
                    journal.TxnDate.SetValue(tax.TransactionDate.HasValue ? tax.TransactionDate.Value : DateTime.Now);
                    Interop.QBFC13.IORJournalLine debitLine = journal.ORJournalLineList.Append();
                    // Both lines carry the same rounded amount, so the entry always balances.
                    Interop.QBFC13.IORJournalLine creditLine = journal.ORJournalLineList.Append();

                    string taxAccountId = ListIdHelper.GetAccountListId(QuickbookArgs.SalesTaxAccountCode);
                    string accountPayableListId = ListIdHelper.GetAccountListId(QuickbookArgs.AccountsPayableAccountCode);
                    string vendorListId = ListIdHelper.GetVendorRefListId(tax.Vendor);

                    // A missing list id for either account or for the vendor fails only this total,
                    // which is logged as a failure. Later taxes are still posted.
                    if (string.IsNullOrEmpty(taxAccountId) || string.IsNullOrEmpty(accountPayableListId) || string.IsNullOrEmpty(vendorListId))
                    {
                        throw new InvalidOperationException("Missing Quickbooks ListId.");
                    }

                    // The sign moves into the account choice below, so only the magnitude is
                    // posted, rounded to cents with halves away from zero: -7.125 becomes 7.13
                    // with the accounts swapped.
                    double amount = Math.Round(Math.Abs((double)tax.Amount), 2, MidpointRounding.AwayFromZero);

                    // A positive total debits the sales-tax account and credits accounts payable.
                    // A zero or negative total does the reverse, and zero posts 0 on both lines.
                    debitLine.JournalDebitLine.AccountRef.ListID.SetValue(tax.Amount > 0 ? taxAccountId : accountPayableListId);
                    debitLine.JournalDebitLine.Memo.SetValue(tax.Code);
                    debitLine.JournalDebitLine.EntityRef.ListID.SetValue(vendorListId);
                    debitLine.JournalDebitLine.Amount.SetValue(amount);

                    creditLine.JournalCreditLine.AccountRef.ListID.SetValue(tax.Amount > 0 ? accountPayableListId : taxAccountId);
                    creditLine.JournalCreditLine.Memo.SetValue(tax.Code);
                    creditLine.JournalCreditLine.EntityRef.ListID.SetValue(vendorListId);
                    creditLine.JournalCreditLine.Amount.SetValue(amount);


                    //Result
                    sdk.Run();
                    // Reached only if Run returned without throwing.
                    logItem.AddAttributesToElement(new Dictionary<string, string>
                        {
                            {"Success", "true"}
                        });
                }
                catch (Exception ex)
                {
                    // Any exception lands here, including one from sdk.Run. The same ListId
                    // message is logged whatever the cause, and the item gets no Success
                    // attribute.
                    logItem.AddChildToElement("Details", new Dictionary<string, string>
                    {
                        {"FailureInformation", "The Quickbooks ListId was not found for the given account. Please verify this accounts configuration."},
                        {"Item", tax.Code},
                        {"Amount", tax.Amount.ToString(CultureInfo.InvariantCulture)}
                    });
                }
            }

            //Log
            LogSuccess(log, true);
        }

        /// <summary>
        /// Totals are summed per distinct Code, Account, TransactionDate and Vendor. For example,
        /// GST taxes of 5 and -2 on the same date, account and vendor yield one Tax of 3, while a
        /// different date gives its own entry.
        /// </summary>
        public List<Tax> GetGroupedTaxTotals(IEnumerable<GeneralLedgerGroupObject> purchases)
        {
            var taxCollection = new List<Tax>();
            foreach (GeneralLedgerGroupObject purchaseGroup in purchases)
            {
                IEnumerable<Tax> taxes = GetFlattenedPurchaseTaxes(purchaseGroup);
                taxCollection.AddRange(taxes);
            }

            var groupedTaxes = taxCollection.GroupBy(t => new
            {
                t.Code,
                t.Account,
                t.TransactionDate,
                t.Vendor
            })
                .Select(t => new Tax
                {
                    TransactionDate = t.Key.TransactionDate,
                    Code = t.Key.Code,
                    Account = t.Key.Account,
                    Amount = t.Sum(item => item.Amount),
                    Vendor = t.Key.Vendor
                }).ToList();

            return groupedTaxes;
        }

        public IEnumerable<Tax> GetFlattenedPurchaseTaxes(GeneralLedgerGroupObject purchaseGroup)
        {
            var taxCollection = new List<Tax>();
            foreach (GeneralLedgerObjectBase item in purchaseGroup.Items)
            {
                // Items that are not PurchaseObject contribute no taxes.
                var purchase = item as PurchaseObject;
                if (purchase == null)
                {
                    continue;
                }

                foreach (Tax tax in purchase.TaxCollection)
                {
                    // This sets Vendor on the Tax objects held by the purchase itself, not on
                    // copies, so the purchase's own collection is changed too.
                    tax.Vendor = purchase.Vendor;
                    taxCollection.Add(tax);
                }
            }
            
            return taxCollection;
        }

        #region XML Helpers

        /// <summary>
        /// Adds a GLObject child named name under xDoc and returns the element
        /// GetElementByAttribute finds by that name. A code repeated across totals produces several
        /// elements with the same Name.
        /// </summary>
        public static XElement CreateGlObjectElement(XElement xDoc, string name)
        {
            xDoc.AddChildToElement("GLObject", new Dictionary<string, string>
            {
                {"Name", name}
            });

            return xDoc.GetElementByAttribute("Name", name);
        }

        /// <summary>
        /// Writes Success as "True" or "False", the bool's ToString form.
        /// </summary>
        public static void LogSuccess(XElement element, bool success)
        {
            element.AddAttributesToElement(new Dictionary<string, string>()
                {
                    {"Success", success.ToString()}
                });
        }

        #endregion
    }
}
