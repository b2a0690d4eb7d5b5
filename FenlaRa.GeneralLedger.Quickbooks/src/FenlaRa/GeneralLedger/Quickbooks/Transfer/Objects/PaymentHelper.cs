/*
 * Builds QuickBooks SDK requests for vendor payments in a shared batch message set. CreateBillBase
 * or CreateVendorCredit appends a bill or vendor credit header. InsertObject then adds one expense
 * line per payment item to whichever of the two is non-null and logs that line. GetVendor and
 * GetExchangeRate derive header values from a group only when every item is a PaymentBase with the
 * same vendor. AddExchangeGainLoss appends a separate two-line journal entry for currency
 * differences.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Interop.QBFC13;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Helpers;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    internal static class PaymentHelper
    {
        /// <summary>
        /// A bill takes precedence over a credit; if both are null, no line is added but the
        /// details are still logged. Amounts are stored as absolute values, so -250.75 becomes
        /// 250.75 on the line and in the log. The result is always true.
        /// </summary>
        internal static bool InsertObject(QuickbookArgs quickbookArgs, IBillAdd bill, IVendorCreditAdd credit, string classCodeListId, PaymentBase item, string listId, XElement itemLog)
        {
            if (bill != null)
            {
                var expenseLineAdd = bill.ExpenseLineAddList.Append();
                expenseLineAdd.AccountRef.ListID.SetValue(listId);
                expenseLineAdd.Memo.SetValue("");
                expenseLineAdd.Amount.SetValue(decimal.ToDouble(System.Math.Abs(item.Amount)));
                if (!string.IsNullOrEmpty(classCodeListId))
                    expenseLineAdd.ClassRef.ListID.SetValue(classCodeListId);
            }
            else if (credit != null)
            {
                var expenseLineAdd = credit.ExpenseLineAddList.Append();
                expenseLineAdd.AccountRef.ListID.SetValue(listId);
                expenseLineAdd.Memo.SetValue("");
                expenseLineAdd.Amount.SetValue(decimal.ToDouble(System.Math.Abs(item.Amount)));
                if (!string.IsNullOrEmpty(classCodeListId))
                    expenseLineAdd.ClassRef.ListID.SetValue(classCodeListId);
            }

            // The amount is logged with the invariant culture so the decimal separator does not
            // depend on the machine's locale.
            XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>
            {
                {"ExpenseLineAccountRefListID", listId},
                {"Amount", System.Math.Abs(item.Amount).ToString(CultureInfo.InvariantCulture)},
                {"ExpenseLineMemo", ""}
            });
            return true;
        }

        /// <summary>
        /// Appends the request to the batch and returns it so InsertObject can add expense lines to
        /// it. A null vendor or payable account is looked up as an empty string. The date has its
        /// time part truncated to midnight, and the exchange rate is written only in multi-currency
        /// mode.
        /// </summary>
        public static IVendorCreditAdd CreateVendorCredit(PaymentInformation info)
        {
            var vendorCredit = info.SdkBatch.MsgSet.AppendVendorCreditAddRq();
            vendorCredit.VendorRef.ListID.SetValue(ListIdHelper.GetVendorRefListId(info.Vendor ?? "", info.Log));
            vendorCredit.APAccountRef.ListID.SetValue(ListIdHelper.GetAccountListId(info.AccountsPayableAccount ?? "", info.Log));
            vendorCredit.Memo.SetValue(info.Memo);
            vendorCredit.RefNumber.SetValue(info.ReferenceNumber);
            vendorCredit.TxnDate.SetValue(info.TransactionDate.Date);
            if (QbOptions.IsMultiCurrency)
                vendorCredit.ExchangeRate.SetValue(info.ExchangeRate);

            return vendorCredit;
        }

        /// <summary>
        /// Sets the same header fields as CreateVendorCredit but for a bill, with the same
        /// null-to-empty lookups, time stripping and multi-currency rule.
        /// </summary>
        public static IBillAdd CreateBillBase(PaymentInformation info)
        {
            var billAdd = info.SdkBatch.MsgSet.AppendBillAddRq();
            billAdd.VendorRef.ListID.SetValue(ListIdHelper.GetVendorRefListId(info.Vendor ?? "", info.Log));
            billAdd.APAccountRef.ListID.SetValue(ListIdHelper.GetAccountListId(info.AccountsPayableAccount ?? "", info.Log));
            billAdd.Memo.SetValue(info.Memo);
            billAdd.RefNumber.SetValue(info.ReferenceNumber);
            billAdd.TxnDate.SetValue(info.TransactionDate.Date);
            if (QbOptions.IsMultiCurrency)
                billAdd.ExchangeRate.SetValue(info.ExchangeRate);

            return billAdd;
        }

        /// <summary>
        /// Returns the common vendor, or an empty string when the group is empty, any item is not a
        /// PaymentBase, or the vendors differ. The comparison is ordinal and case-sensitive, so
        /// vendors "A" and "a" count as different.
        /// </summary>
        public static string GetVendor(GeneralLedgerGroupObject transferGroupObject)
        {
            //Get the vendor of this group
            if (!transferGroupObject.Items.Any())
                return string.Empty;
            var firstItem = transferGroupObject.Items[0] as PaymentBase;
            if (firstItem == null)
                return string.Empty;
            var allVendorsAreEqual = true;
            foreach (var item in transferGroupObject.Items)
            {
                var paymentItem = item as PaymentBase;
                if (paymentItem == null || paymentItem.Vendor != firstItem.Vendor)
                {
                    allVendorsAreEqual = false;
                    break;
                }
            }
            return allVendorsAreEqual ? firstItem.Vendor : string.Empty;
        }

        /// <summary>
        /// Uses the same all-same-vendor test as GetVendor. On success it returns the first item's
        /// conversion factor narrowed to float; otherwise it falls back to 1.
        /// </summary>
        public static float GetExchangeRate(GeneralLedgerGroupObject transferGroupObject)
        {
            if (!transferGroupObject.Items.Any())
                return 1;
            var firstItem = transferGroupObject.Items[0] as PaymentBase;
            if (firstItem == null)
                return 1;
            var allVendorsAreEqual = true;
            foreach (var item in transferGroupObject.Items)
            {
                var paymentItem = item as PaymentBase;
                if (paymentItem == null || paymentItem.Vendor != firstItem.Vendor)
                {
                    allVendorsAreEqual = false;
                    break;
                }
            }

            return allVendorsAreEqual ? (float)firstItem.ConversionFactorAtPayment : 1;
        }
        public static void AddExchangeGainLoss(ExchangeGainLossInformation info)
        {
            var exchangeGainLossListId = ListIdHelper.GetAccountListId(info.ExchangeGainLossAccount, null);
            var accountsPayableListId = ListIdHelper.GetAccountListId(info.AccountsPayableAccount, null);
            var vendorListId = ListIdHelper.GetVendorRefListId(info.Vendor, null);
            // All three list IDs are resolved before the journal entry is added; if one is
            // missing the method returns early and adds nothing to the batch.
            if (string.IsNullOrEmpty(exchangeGainLossListId) || string.IsNullOrEmpty(accountsPayableListId) || string.IsNullOrEmpty(vendorListId))return;

            // The entry is flagged as a home currency adjustment. Debit and credit lines are
            // appended in that order and get the same rounded amount and vendor, so the entry
            // balances.
            var journalEntryAdd = info.SdkBatch.MsgSet.AppendJournalEntryAddRq();
            journalEntryAdd.Memo.SetValue(info.Memo);
            journalEntryAdd.TxnDate.SetValue(info.TransactionDate);

            journalEntryAdd.ORHomeCurrencyAdjustment.IsHomeCurrencyAdjustment.SetValue(true);
            var debitORJournalLine = journalEntryAdd.ORJournalLineList.Append();
            var creditORJournalLine = journalEntryAdd.ORJournalLineList.Append();


            // Takes the absolute value and rounds it to cents away from zero, so -3.125 becomes
            // 3.13.
            var amount = System.Math.Round(System.Math.Abs(decimal.ToDouble(info.Amount)), 2, System.MidpointRounding.AwayFromZero);
            // The sign picks the direction: a positive amount debits the exchange gain/loss
            // account and credits accounts payable, while zero or a negative amount swaps them.
            debitORJournalLine.JournalDebitLine.AccountRef.ListID.SetValue(info.Amount > 0 ? exchangeGainLossListId : accountsPayableListId);
            debitORJournalLine.JournalDebitLine.Memo.SetValue(info.Memo);
            debitORJournalLine.JournalDebitLine.EntityRef.ListID.SetValue(vendorListId);
            debitORJournalLine.JournalDebitLine.Amount.SetValue(amount);
            
            creditORJournalLine.JournalCreditLine.AccountRef.ListID.SetValue(info.Amount > 0 ? accountsPayableListId : exchangeGainLossListId);
            creditORJournalLine.JournalCreditLine.Memo.SetValue(info.Memo);
            creditORJournalLine.JournalCreditLine.EntityRef.ListID.SetValue(vendorListId);
            creditORJournalLine.JournalCreditLine.Amount.SetValue(amount);
        }
    }
}
