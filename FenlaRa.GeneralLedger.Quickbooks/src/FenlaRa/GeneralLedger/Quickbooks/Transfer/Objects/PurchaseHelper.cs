/*
 * Turns general-ledger purchase records into QuickBooks bill and vendor credit add requests that
 * are queued on one SDK batch. TransferPurchases loads the transfer group and groups its purchase
 * items by exchange rate, vendor, settlement number, transaction date and class code. For each
 * group it creates a bill header, a vendor credit header, or both, through CreateBillBase and
 * CreateVendorCredit. It then hands each item to CreatePurchaseByInventoryItem or
 * CreatePurchaseByGlItem, which add positive amounts to the bill and negative amounts to the
 * credit. Each returned vendor credit is passed to CorrectCreditTaxes, which sets the line
 * descriptions and tax codes. The static TransferGroupObject is shared between the transfer and
 * that credit closure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Interop.QBFC13;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.GeneralLedger.Quickbooks;
using FenlaRa.GeneralLedger.Quickbooks.Transfer;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    static class PurchaseHelper
    {
        public static bool IsBillFound { get; set; }
        public static bool IsCreditFound { get; set; }
        /// <summary>
        /// Set at the start of each TransferPurchases call and read for the final logging and
        /// inside the vendor-credit closures.
        /// </summary>
        public static GeneralLedgerGroupObject TransferGroupObject { get; set; }



        /// <summary>
        /// Adds one expense line for the item, charged to the account whose ListID is resolved from
        /// item.Item. The line goes on the bill for a positive amount and on the credit for a
        /// negative one. A zero amount returns true without adding a line. An unresolved account or
        /// an unparsable amount logs a failure and returns false. The caller creates a bill
        /// whenever any amount in the group is at least zero and a credit whenever any amount is at
        /// most zero, so the header needed for a non-zero amount is never null here.
        /// </summary>
        public static bool CreatePurchaseByGlItem(QuickbookArgs quickbookArgs, IBillAdd bill, IVendorCreditAdd credit, string classCodeListId,
                                                                               PurchaseObject item, XElement itemLog)
        {
            // A null item or tax code name is looked up as an empty string, and the lookups may
            // write to itemLog.
            var itemAccountListId = ListIdHelper.GetAccountListId(item.Item ?? "", itemLog);
            var taxCode = ListIdHelper.GetTaxCodeListId(item.TaxCode ?? "", itemLog);

            double amount;
            // The amount is converted to a double through its string form. A parse failure takes
            // the same failure path as an unknown account.
            if (!string.IsNullOrEmpty(itemAccountListId) && double.TryParse(item.Amount.ToString(), out amount))
            {
                // This is true only at exactly zero. Such an item counts as created even though no
                // line is written.
                if (Math.Abs(amount) <= 0)
                    return true;

                // Zero has already returned, so the else branch handles only negative amounts.
                if (item.Amount > 0)
                {
                    var bl = bill.ExpenseLineAddList.Append();
                    bl.AccountRef.ListID.SetValue(itemAccountListId);
                    bl.Memo.SetValue(item.Description);
                    // The amount is rounded to cents with midpoints moving away from zero, so
                    // 10.125 becomes 10.13.
                    bl.Amount.SetValue(Math.Round(amount, 2, MidpointRounding.AwayFromZero));

                    if (!string.IsNullOrEmpty(item.ClassCodeId))
                        bl.ClassRef.ListID.SetValue(item.ClassCodeId);

                    if (!string.IsNullOrEmpty(taxCode))
                        bl.SalesTaxCodeRef.ListID.SetValue(taxCode);
                }
                else
                {
                    var vc = credit.ExpenseLineAddList.Append();
                    vc.AccountRef.ListID.SetValue(itemAccountListId);
                    vc.Memo.SetValue(item.Description);
                    // Credit lines carry the magnitude, so an amount of -10.125 is written as
                    // 10.13.
                    vc.Amount.SetValue(Math.Round(Math.Abs(amount), 2, MidpointRounding.AwayFromZero));

                    if (!string.IsNullOrEmpty(item.ClassCodeId))
                    {
                        vc.ClassRef.ListID.SetValue(item.ClassCodeId);
                    }

                    if (!string.IsNullOrEmpty(taxCode))
                    {
                        vc.SalesTaxCodeRef.ListID.SetValue(taxCode);
                    }
                }

                // The success log records the absolute amount, so the log entry does not show
                // whether the line went to the bill or the credit.
                XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>
                                                                    {
                                                                        {"ExpenseLineAccountRefListID", itemAccountListId},
                                                                        {"Amount", Math.Abs(item.Amount).ToString()},
                                                                        {"ExpenseLineMemo", ""},
                                                                        {"TaxCode", item.TaxCode ?? ""}
                                                                    });
                return true;
            }

            XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>
                                                                {{"FailureInformation", "ListId not found for the given item or amount is invalid. Please verify GL Id"},
                                                                  {"Item", item.Item},
                                                                  {"Amount", item.Amount.ToString()},
                                                                  {"ClassCodeListId", classCodeListId ?? ""},
                                                                  {"TaxCode", item.TaxCode}
                                                                });

            // FailureInformation travels on the item itself, next to the Success flag that the
            // caller sets from the return value.
            item.FailureInformation = "ListId not found for the given item or amount is invalid. Please verify GL Id";
            return false;
        }



        /// <summary>
        /// Returns false when both quantity and weight are zero but the amount is not, which is the
        /// reverse of what the name suggests. In that case it also logs the problem and writes a
        /// manual-entry message into FailureInformation. For example, Quantity 0, Weight 0 and
        /// Amount 25 give false and the message "Item ... with the amount of '25' has zero weight
        /// and zero quantity."
        /// </summary>
        private static bool HasNoWeightButAmount(string classCodeListId, PurchaseObject item, XElement itemLog)
        {
            var hasNoWeightButAmount = item.Quantity == 0 && item.Weight == 0 && item.Amount != 0;
            if (hasNoWeightButAmount)
            {
                XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>
                                                                    {{"FailureInformation", "Item has an extended amount but no quantity or weight."},
                                                                     {"Item", item.Item},
                                                                     {"Cost", item.Cost.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                                                                     {"Amount", item.Amount.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                                                                     {"ClassCodeListId", classCodeListId ?? ""},
                                                                     {"TaxCode", item.TaxCode}
                                                                    });

                item.FailureInformation = string.Format("Item '{0}' with the amount of '{1}' has zero weight and zero quantity.\r\nA manual entry must be made in quickbooks for this item.", item.Item, item.Amount);
            }
            return !hasNoWeightButAmount;
        }

        /// <summary>
        /// Returns false when quantity, weight and amount are all zero. It logs the case but clears
        /// FailureInformation, so nothing is reported to the user for that item.
        /// </summary>
        private static bool HasNoWeightAndNoAmount(string classCodeListId, PurchaseObject item, XElement itemLog)
        {
            var hasNoWeightButAmount = item.Quantity == 0 && item.Weight == 0 && item.Amount == 0;
            if (hasNoWeightButAmount)
            {
                XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>
                                                                    {{"FailureInformation", "Item has no extended amount and no quantity or weight."},
                                                                     {"Item", item.Item},
                                                                     {"Cost", item.Cost.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                                                                     {"Amount", item.Amount.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                                                                     {"ClassCodeListId", classCodeListId ?? ""},
                                                                     {"TaxCode", item.TaxCode}
                                                                    });
                item.FailureInformation = "";
            }
            return !hasNoWeightButAmount;
        }




        /// <summary>
        /// Adds one inventory item line against the item ListID resolved from item.Item. It first
        /// screens out items with no quantity and no weight. Each screened item returns true, so it
        /// is marked successful although no line is added. An unresolved item or an unparsable
        /// amount logs a failure and returns false.
        /// </summary>
        public static bool CreatePurchaseByInventoryItem(QuickbookArgs quickbookArgs, IBillAdd bill, IVendorCreditAdd credit, string classCodeListId, 
                                                                                        PurchaseObject item, XElement itemLog)
        {
            var inventoryItemListId = ListIdHelper.GetItemListId(item.Item ?? "", itemLog);
            var taxCode = ListIdHelper.GetTaxCodeListId(item.TaxCode ?? "", itemLog);

            double amount;
            if (!string.IsNullOrEmpty(inventoryItemListId) && double.TryParse(item.Amount.ToString(), out amount))
            {
                // The two checks run in this order: the amount-without-quantity case keeps its
                // failure message, and the all-zero case is skipped silently.
                if (!HasNoWeightButAmount(classCodeListId, item, itemLog)) return true;
                if (!HasNoWeightAndNoAmount(classCodeListId, item, itemLog)) return true;


                // After the checks, quantity or weight is non-zero. A zero amount goes to the bill
                // or the credit by the sign of Quantity, or by the sign of Weight when Quantity is
                // zero. For example, amount 0 with quantity -3 goes to the credit. The caller
                // creates a credit for any amount at most zero, so that header exists here.
                if (item.Amount > 0 || (item.Amount == 0 && (item.Quantity != 0 ? item.Quantity >= 0 : item.Weight >= 0)))
                {
                    var il = bill.ORItemLineAddList.Append().ItemLineAdd;
                    il.ItemRef.ListID.SetValue(inventoryItemListId);
                    il.Desc.SetValue(item.Description);
                    // Weight takes precedence when non-zero. For example, weight 12.5 and quantity
                    // 2 give a quantity of 12.5, and the sign is dropped.
                    il.Quantity.SetValue(item.Weight != 0 ? (Double)Math.Abs(item.Weight) : (Double)Math.Abs(item.Quantity));
                    il.Amount.SetValue(Math.Round(amount, 2, MidpointRounding.AwayFromZero));

                    if (!string.IsNullOrEmpty(item.ClassCodeId))
                    {
                        il.ClassRef.ListID.SetValue(item.ClassCodeId);
                    }

                    if (!string.IsNullOrEmpty(taxCode))
                    {
                        il.SalesTaxCodeRef.ListID.SetValue(taxCode);
                    }
                }
                else
                {
                    var vi = credit.ORItemLineAddList.Append().ItemLineAdd;
                    vi.ItemRef.ListID.SetValue(inventoryItemListId);
                    // Credit lines get the item Id as their description rather than the
                    // Description. CorrectCreditTaxes later finds the source item by matching this
                    // text to Id and writes the real Description back.
                    vi.Desc.SetValue(item.Id);
                    vi.Quantity.SetValue(item.Weight != 0 ? (Double)Math.Abs(item.Weight) : (Double)Math.Abs(item.Quantity));
                    // A negative amount such as -40.505 is stored as its rounded magnitude.
                    vi.Amount.SetValue(Math.Round(Math.Abs(amount), 2, MidpointRounding.AwayFromZero));

                    if (!string.IsNullOrEmpty(item.ClassCodeId))
                    {
                        vi.ClassRef.ListID.SetValue(item.ClassCodeId);
                    }

                    if (!string.IsNullOrEmpty(taxCode))
                    {
                        vi.SalesTaxCodeRef.ListID.SetValue(taxCode);
                    }
                }

                // Quantity is logged with the same weight-over-quantity rule as the line, in the
                // current culture, while Cost is logged in the invariant culture.
                XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>
                                                                    {
                                                                        {"ItemLineItemRefListID", inventoryItemListId},
                                                                        {"Cost", item.Cost.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                                                                        {"Quantity", item.Weight != 0 ? Math.Abs(item.Weight).ToString() : Math.Abs(item.Quantity).ToString()},
                                                                        {"Amount", Math.Abs(amount).ToString()},
                                                                        {"ClassCodeListId", classCodeListId ?? ""},
                                                                        {"TaxCode", item.TaxCode ?? ""}
                                                                    });

                return true;
            }

            // The failure log and FailureInformation use the same wording as the GL path,
            // including the reference to a GL Id.
            XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>
                                                                {{"FailureInformation", "ListId not found for the given item or amount is invalid. Please verify GL Id"},
                                                                 {"Item", item.Item},
                                                                 {"Amount", item.Amount.ToString()},
                                                                 {"ClassCodeListId", classCodeListId ?? ""},
                                                                 {"TaxCode", item.TaxCode}
                                                                });
            item.FailureInformation = "ListId not found for the given item or amount is invalid. Please verify GL Id";
            return false;
        }



        /// <summary>
        /// Transfers one general-ledger object's purchases. The whole run, including header
        /// creation, line building and the batch run, is wrapped so that any exception is logged
        /// through LogHelper as a failure with its message and is not rethrown.
        /// </summary>
        public static void TransferPurchases(string objectName, GeneralledgerObjectType type, QuickbookArgs quickbookArgs)
        {
            var itemLog = (XElement) null;

            try
            {
                // The GLObject element is added first so that it can be found again by Name once
                // there is data to log under it.
                quickbookArgs.Log.AddChildToElement("GLObject", new Dictionary<string, string>
                                                                    {{"Name", objectName}});

                TransferGroupObject = Utilities.GetTransferObject(quickbookArgs, type);

                // A missing or empty group returns here without calling LogHelper.LogSuccess.
                if (TransferGroupObject == null || !TransferGroupObject.Items.Any())
                    return;

                itemLog = quickbookArgs.Log.GetElementByAttribute("Name", objectName);

                // Each distinct combination of the five keys yields its own bill and credit
                // requests. For example, two items that differ only in transaction date produce
                // two separate bills. Groups are ordered by exchange rate only.
                var objectsByVendorSetNumberAndTransactionDateAndClassCodeAndExchangeRate =
                    from o in from i in TransferGroupObject.Items select i as PurchaseObject
                    group o by new
                        {
                            ExchangeRate = o.ExchangeRate,
                            Vendor = o.Vendor,
                            SettlementNumber = o.SettlementNumber, 
                            TransactionDate = o.TransactionDate,
                            o.ClassCodeId
                        }
                    into i
                    orderby i.Key.ExchangeRate
                    select i;

                // One batch collects every request from every group; nothing is sent before
                // batch.Run.
                var batch = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();

                foreach (var grouped in objectsByVendorSetNumberAndTransactionDateAndClassCodeAndExchangeRate)
                {
                    var date = DateTime.Now;
                    DateTime.TryParse(grouped.Key.TransactionDate.ToString(), out date);
                    // Both flags are computed per group. A zero amount sets both, so such a
                    // group can still get an empty bill or credit.
                    var isAnyBill = grouped.Any(i => i.Amount >= 0);
                    var isAnyCredit = grouped.Any(i => i.Amount <= 0);
                    // CreateBillBase throws for an unknown vendor or payables account. The outer
                    // catch then ends the whole transfer, so later groups are never processed and
                    // the batch never runs. A settlement number of 0 falls back to
                    // quickbookArgs.ReferenceNumber, and 4711 becomes "4711".
                    var billBase = isAnyBill
                                           ? CreateBillBase(new PurchaseInformation
                                                                {
                                                                    Vendor = grouped.Key.Vendor,
                                                                    ExchangeRate = (float) grouped.Key.ExchangeRate,
                                                                    Log = itemLog,
                                                                    Memo = "FenlaRa",
                                                                    SdkBatch = batch,
                                                                    ReferenceNumber = grouped.Key.SettlementNumber == 0 ? quickbookArgs.ReferenceNumber : grouped.Key.SettlementNumber.ToString(),
                                                                    TransactionDate = date,
                                                                    AccountsPayableAccount = quickbookArgs.AccountsPayableAccountCode,
                                                                    ClassCodeId = grouped.Key.ClassCodeId
                                                                })
                                                     : null;

                    // The credit header gets exactly the same vendor, reference, date and rate
                    // values as the bill header.
                    var vendorCredit = isAnyCredit
                                               ? CreateVendorCredit(new PurchaseInformation
                                                                        {
                                                                            Vendor = grouped.Key.Vendor,
                                                                            ExchangeRate = (float) grouped.Key.ExchangeRate,
                                                                            Log = itemLog,
                                                                            Memo = "FenlaRa",
                                                                            SdkBatch = batch,
                                                                            ReferenceNumber = grouped.Key.SettlementNumber == 0 ? quickbookArgs.ReferenceNumber : grouped.Key.SettlementNumber.ToString(),
                                                                            TransactionDate = date,
                                                                            AccountsPayableAccount = quickbookArgs.AccountsPayableAccountCode,
                                                                            ClassCodeId = grouped.Key.ClassCodeId
                                                                        })
                                                         : null;


                    // This ListID is passed to the create methods only for their log entries; the
                    // lines themselves use each item's ClassCodeId.
                    var classCodeListId = ListIdHelper.GetClassCodeListId(quickbookArgs.ClassCode, itemLog);



                    
                    foreach (var item in grouped)
                    {
                        if(item != null)
                        {
                            // Item log elements are keyed by name, cost, exchange rate and vendor,
                            // with the numbers formatted in the invariant culture. Items sharing
                            // all four values therefore reuse one element, and the lookup on the
                            // next line must format them the same way to find it.
                            XmlHelper.AddChildToElementIfNotFound(itemLog, "GLItem", new Dictionary<string, string> {{"Name", item.Item}, {"Cost", item.Cost.ToString(System.Globalization.CultureInfo.InvariantCulture)}, { "Factor", grouped.Key.ExchangeRate.ToString(System.Globalization.CultureInfo.InvariantCulture) }, { "Vendor", grouped.Key.Vendor}});
                            var itemXElement = itemLog.GetElementByAttributes(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("Name", item.Item), new KeyValuePair<string, string>("Cost", item.Cost.ToString(System.Globalization.CultureInfo.InvariantCulture)), { new KeyValuePair<string, string>("Factor", grouped.Key.ExchangeRate.ToString(System.Globalization.CultureInfo.InvariantCulture)) }, new KeyValuePair<string, string>("Vendor", grouped.Key.Vendor) });
                            // IsByItem chooses between inventory item lines and GL account expense
                            // lines for the whole transfer.
                            bool isCreated = quickbookArgs.IsByItem ? CreatePurchaseByInventoryItem(quickbookArgs, billBase, vendorCredit, classCodeListId, item, itemXElement) 
                                                                    : CreatePurchaseByGlItem(quickbookArgs, billBase, vendorCredit, classCodeListId, item, itemXElement);

                            itemXElement.AddAttributesToElement(new Dictionary<string, string> { { "Success", isCreated.ToString() } });
                            // The item's Success flag mirrors the create method's return value, so
                            // items skipped by the zero-quantity checks still read true.
                            item.Success = isCreated;

                        }
                       
                    }


                    // The closure receives the returned credit object and corrects it against
                    // every item of TransferGroupObject, not just the items of this group.
                    batch.SetClosures(vendorCredit, credit =>
                                        {
                                            if (credit != null)
                                                CorrectCreditTaxes(credit, TransferGroupObject.Items.ToList());
                                        });
                }

                // A failed batch run is logged with a generic message that points the user to the
                // log for details.
                var wasSuccrssful = batch.Run();
                LogHelper.LogSuccess(wasSuccrssful, TransferGroupObject, itemLog, !wasSuccrssful ? "Batch run failed. Please see log for more details." : "");
            }
            catch (Exception ex)
            {
                LogHelper.LogSuccess(false, TransferGroupObject, itemLog, ex.Message);
            }
        }

        /// <summary>
        /// Accepts a returned QuickBooks object and does nothing unless it is a vendor credit. It
        /// builds a vendor credit modification in a new batch, and each item line whose description
        /// equals a source item's Id gets that item's Description and tax code. Every exception is
        /// swallowed and the run result is ignored, so a failed correction leaves the credit as it
        /// was created.
        /// </summary>
        public static void CorrectCreditTaxes(IQBBase qbObj, List<GeneralLedgerObjectBase> glItems)
        {
            try
            {
                var credit = qbObj as IVendorCreditRet;
                if (credit != null)
                {
                    var creditItems = credit.ORItemLineRetList;
                    var batch = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                    var vendorEdit = batch.MsgSet.AppendVendorCreditModRq();
                    // QuickBooks applies a modification only when it names the transaction and its
                    // current EditSequence, so both are copied from the returned credit.
                    vendorEdit.TxnID.SetValue(credit.TxnID.GetValue());
                    vendorEdit.EditSequence.SetValue(credit.EditSequence.GetValue());

                    for (int i = 0; i < creditItems.Count; i++)
                    {
                        var creditItem = creditItems.GetAt(i);
                        // Lines without an item line, such as group lines, or without a line ID
                        // cannot be addressed by the modification, so they are skipped.
                        if (creditItem.ItemLineRet == null || creditItem.ItemLineRet.TxnLineID == null) continue;

                        var id = creditItem.ItemLineRet.TxnLineID.GetValue();
                        var desc = creditItem.ItemLineRet.Desc.GetValue();
                        // This match relies on the credit lines having been written with item.Id
                        // as their description. Expense lines from the GL path are not in this
                        // list and are never corrected.
                        var item = glItems.FirstOrDefault(gl => gl.Id == desc) as PurchaseObject;
                        if (item == null) continue;



                        var lineItemMod = vendorEdit.ORItemLineModList.Append().ItemLineMod;
                        lineItemMod.TxnLineID.SetValue(id);
                        // A null Description becomes an empty string, so the Id text is removed
                        // from the line either way.
                        lineItemMod.Desc.SetValue(item.Description ?? "");

                        if (!string.IsNullOrEmpty(item.TaxCode))
                        {
                            // The tax code is looked up without a log element; an empty
                            // Description-matched tax code leaves the line's tax code unchanged.
                            lineItemMod.SalesTaxCodeRef.ListID.SetValue(ListIdHelper.GetTaxCodeListId(item.TaxCode));
                        }
                    }

                    batch.Run();
                }
            }
            catch (Exception)
            {
            } 
        }







        /// <summary>
        /// Appends a vendor credit add request to info.SdkBatch and fills its header. It throws
        /// when the vendor or payables account cannot be resolved, after the request has already
        /// been appended. Only the date part of TransactionDate is sent, and the exchange rate is
        /// set only when QbOptions.IsMultiCurrency is on.
        /// </summary>
        public static IVendorCreditAdd CreateVendorCredit(PurchaseInformation info)
        {
            var vc = info.SdkBatch.MsgSet.AppendVendorCreditAddRq();
            var vendorListId = ListIdHelper.GetVendorRefListId(info.Vendor ?? "", info.Log);
            if (string.IsNullOrEmpty(vendorListId)) throw new Exception("Invalid vendor provided.");

            var accountsPayableListId = ListIdHelper.GetAccountListId(info.AccountsPayableAccount ?? "", info.Log);
            if (string.IsNullOrEmpty(accountsPayableListId)) throw new Exception("Invalid accounts payable provided.");

            vc.VendorRef.ListID.SetValue(vendorListId);
            vc.APAccountRef.ListID.SetValue(accountsPayableListId);
            vc.Memo.SetValue(info.Memo);
            vc.RefNumber.SetValue(info.ReferenceNumber);
            vc.TxnDate.SetValue(info.TransactionDate.Date);

            if (QbOptions.IsMultiCurrency)
                vc.ExchangeRate.SetValue(info.ExchangeRate);

            return vc;
        }

        /// <summary>
        /// Builds the bill header the same way CreateVendorCredit builds the credit header. It
        /// likewise throws on an unknown vendor or payables account after the request is already in
        /// the batch.
        /// </summary>
        public static IBillAdd CreateBillBase(PurchaseInformation info)
        {
            var bb = info.SdkBatch.MsgSet.AppendBillAddRq();
            var vendorListId = ListIdHelper.GetVendorRefListId(info.Vendor ?? "", info.Log);
            if (string.IsNullOrEmpty(vendorListId)) throw new Exception("Invalid vendor provided.");

            var accountsPayableListId = ListIdHelper.GetAccountListId(info.AccountsPayableAccount ?? "", info.Log);
            if (string.IsNullOrEmpty(accountsPayableListId)) throw new Exception("Invalid accounts payable provided.");

            bb.VendorRef.ListID.SetValue(vendorListId);
            bb.APAccountRef.ListID.SetValue(accountsPayableListId);
            bb.Memo.SetValue(info.Memo);
            bb.RefNumber.SetValue(info.ReferenceNumber);
            bb.TxnDate.SetValue(info.TransactionDate.Date);

            if (QbOptions.IsMultiCurrency)
                bb.ExchangeRate.SetValue(info.ExchangeRate);

            return bb;
        }
    }
}
