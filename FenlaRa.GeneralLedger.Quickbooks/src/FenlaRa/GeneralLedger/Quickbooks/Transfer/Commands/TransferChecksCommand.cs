/*
 * Sends each check payment in the transfer group to QuickBooks as its own check-add batch, and
 * records every step in the XML log held by the args. Execute casts Args to QuickbookArgs and sets
 * the multi-currency option. TransferChecks then fetches the CheckPayment group, resolves the
 * class code once and, for each check, writes a log node and calls InsertCheckDetail.
 * InsertCheckDetail resolves the account and vendor list ids, builds the check with one expense
 * line and an optional exchange gain or loss, and runs the batch. Each result goes to the item's
 * Success flag and to a Success attribute on its log node.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Interop.QBFC13;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    internal class TransferChecksCommand:ICommand,ICommandFactory<ArgsBase>
    {
        private const string DESCRIPTION = "";
        private const string NAME = "TransferChecksCommand";
        /// <summary>
        /// Used both as the Name of the GLObject log node and as the key for looking that node up
        /// again, so both uses must stay equal.
        /// </summary>
        private const string OBJECTNAME = "Check Payments";

        public ArgsBase Args { get; set; }

        public string CommandDescription { get { return DESCRIPTION; } }

        public string CommandName{get { return NAME; }}
        /// <summary>
        /// Assigned on each loop pass in TransferChecks, so after a run it holds the last check
        /// payment that was processed.
        /// </summary>
        public CheckPayment CurrentCheckItem { get; set; }
        public QuickbookArgs QuickbookArgs { get; set; }

        /// <summary>
        /// Does nothing when Args is not a QuickbookArgs; no error is raised or logged in that
        /// case.
        /// </summary>
        public void Execute()
        {
            QuickbookArgs = Args as QuickbookArgs;
            if(QuickbookArgs != null)
            {
                // A static setting on QbOptions, assigned before any request is built for this
                // run.
                QbOptions.IsMultiCurrency = QuickbookArgs.IsMultiCurrency;
                
                if (QuickbookArgs != null)
                {
                    TransferChecks();
                   
                }
            }
           
        }

        /// <summary>
        /// Returns a new instance for each args object, so per-run state such as CurrentCheckItem
        /// is not shared between commands.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferChecksCommand() {Args = args};
        }

        

        /// <summary>
        /// Returns true only when all three list ids resolve and the batch runs. Each failure
        /// reason is appended to item.FailureInformation and written to an Error child of itemLog,
        /// so the caller only needs the bool.
        /// </summary>
        private bool InsertCheckDetail(string classCodeListId, CheckPayment item, XElement itemLog)
        {
            try
            {
                
                // A null accounts payable code is passed as an empty string. An account that
                // cannot be found shows up as an empty list id, which is checked below.
                var accountsPayableAccountListId = ListIdHelper.GetAccountListId(QuickbookArgs.AccountsPayableAccountCode ?? "", itemLog);
                var vendorListId = ListIdHelper.GetVendorRefListId(item.Vendor ?? "", itemLog);
                var checkAccountListId = ListIdHelper.GetAccountListId(item.GlAccountCode, itemLog);

                // The check account, the accounts payable account and the vendor must all resolve;
                // if any one is missing, no batch is created.
                if (!string.IsNullOrEmpty(checkAccountListId) && !string.IsNullOrEmpty(accountsPayableAccountListId) && !string.IsNullOrEmpty(vendorListId))
                {
                    // A new batch for each check, so one failed check never holds back another.
                    var batch = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                    var addCheck = batch.MsgSet.AppendCheckAddRq();
                    addCheck.AccountRef.ListID.SetValue(checkAccountListId);
                    addCheck.PayeeEntityRef.ListID.SetValue(vendorListId);
                    addCheck.RefNumber.SetValue(item.CheckNumber.ToString());
                    // When the check has no date, the current time is used as the transaction
                    // date.
                    addCheck.TxnDate.SetValue(item.CheckDate ?? DateTime.Now);
                    addCheck.Memo.SetValue(item.PaidToTheOrderOf);
                    addCheck.IsToBePrinted.SetValue(false);
                    // An exchange rate is set only when the check was not paid in the default
                    // currency.
                    if(!item.IsPaidInDefaultCurrency)
                    {
                        addCheck.ExchangeRate.SetValue((float)item.ConversionFactorAtPayment);
                    }
                    // The single expense line posts the full check amount against the accounts
                    // payable account. Math.Abs makes an amount of -250.00 post as 250.
                    var expenseAdd = addCheck.ExpenseLineAddList.Append();
                    expenseAdd.AccountRef.ListID.SetValue(accountsPayableAccountListId);
                    expenseAdd.Amount.SetValue((double) Math.Abs(item.Amount));
                    // The class reference is set only when the class code resolved to a non-null
                    // list id.
                    if(classCodeListId != null)expenseAdd.ClassRef.ListID.SetValue(classCodeListId);
                    
                    XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>
                        {
                            {"AccountRefListId", checkAccountListId},
                            {"PayeeEntityRefListID", vendorListId},
                            {"RefNumber", item.CheckNumber.ToString(CultureInfo.InvariantCulture)},
                            {"TxnDate", QuickbookArgs.EndDate.ToShortDateString()},
                            {"Memo", ""},
                            {"ExpenseLineAccountRefListId", accountsPayableAccountListId},
                            {"Amount", Math.Abs(item.Amount).ToString(CultureInfo.InvariantCulture)},
                        });
                    // The gain or loss is added to the same batch, so it runs together with the
                    // check when Run is called below.
                    if(item.ExchangeGainOrLoss != decimal.Zero)
                    {
                       var information =
                            new ExchangeGainLossInformation()
                                {
                                    AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                                    Amount = item.ExchangeGainOrLoss,
                                    ExchangeGainLossAccount = QuickbookArgs.DefaultExchangeGainOrLossCode,
                                    ExchangeRate = (float) item.ExchangeRate,
                                    Log = itemLog,
                                    Memo = item.ToString(),
                                    ReferenceNumber = QuickbookArgs.ReferenceNumber,
                                    SdkBatch = batch,
                                    TransactionDate=item.CheckDate ?? DateTime.Now,
                                    Vendor = item.Vendor
                                };
                        PaymentHelper.AddExchangeGainLoss(information);
                    }
                    
                    // The outcome of the run decides the return value. On failure a pointer to the
                    // log is appended to the check's failure text.
                    bool isSucess = batch.Run(new List<Type> { typeof(ICheckAdd),typeof(IExpenseLineAdd)});
                    item.FailureInformation += isSucess ? "" : "Batch run failed. Please see log for more details.";
                    return isSucess;
                }
                // Each missing id adds its own sentence, and += keeps earlier text. For example, a
                // check with both an unknown vendor and an unknown check account gets two
                // messages.
                item.FailureInformation += string.IsNullOrEmpty(checkAccountListId) ?
                    string.Format("The Check Account '{0}' does not exist in Quickbooks. ", item.GlAccountCode) : "";
                item.FailureInformation += string.IsNullOrEmpty(accountsPayableAccountListId) ?
                    string.Format("The Accounts Payable Account '{0}' does not exist in Quickbooks. ", QuickbookArgs.AccountsPayableAccountCode) : "";
                item.FailureInformation += string.IsNullOrEmpty(vendorListId) ?
                  string.Format("The Vendor '{0}' does not exist in Quickbooks. ", item.Vendor) : "";
                // The amount is written in invariant culture, so the log reads the same on any
                // machine locale.
                XmlHelper.AddChildToElement(itemLog, "Error", new Dictionary<string, string> { { "FailureInformation", item.FailureInformation }, { "Amount", item.Amount.ToString(CultureInfo.InvariantCulture) } });
                
                return false;
            }
            catch (Exception e)
            {
                // The exception is logged on the check's own node and reported as false. This lets
                // TransferChecks go on with the next check.
                XmlHelper.AddChildToElement(itemLog, "Error", new Dictionary<string, string> { { "FailureInformation", e.Message }, { "Amount", item.Amount.ToString(CultureInfo.InvariantCulture) } });
                return false;
            }
        }
        /// <summary>
        /// Names the GLItem node with the check number in invariant culture. TransferChecks finds
        /// the node again with the same formatting, so the two must stay in step.
        /// </summary>
        private void Log(XElement element, CheckPayment checkItem)
        {
            XmlHelper.AddChildToElement(element, "GLItem",
                                   new Dictionary<string, string>
                                        {
                                            {"Name", checkItem.CheckNumber.ToString(CultureInfo.InvariantCulture)},
                                            {
                                                "PaidInCurrencyCode", checkItem.CurrencyCode
                                            },
                                            {
                                                "ConversionFactorAtPay",
                                                checkItem.ConversionFactorAtPayment.ToString(
                                                    CultureInfo.InvariantCulture)
                                            }
                                        });
        }

        /// <summary>
        /// Errors raised outside InsertCheckDetail, which catches its own, end the loop and are
        /// recorded on the group and its log node.
        /// </summary>
        private void TransferChecks()
        {
            XElement element = null;
            GeneralLedgerGroupObject items = null;
            try
            {
                // The GLObject node is added before the items are fetched, so it appears in the
                // log even when there are no checks to transfer.
                XmlHelper.AddChildToElement(QuickbookArgs.Log, "GLObject", new Dictionary<string, string> { { "Name", OBJECTNAME } });
                items = Utilities.GetTransferObject(QuickbookArgs, GeneralledgerObjectType.CheckPayment);
                // Returns without logging anything more when the group is null or has no items.
                if (items == null || !items.Items.Any()) return;
                element = XmlHelper.GetElementByAttribute(QuickbookArgs.Log, "Name", OBJECTNAME);

                // The class code is resolved once and the same list id is used for every check.
                var classCodeListId = ListIdHelper.GetClassCodeListId(QuickbookArgs.ClassCode, element);

                foreach (var item in items.Items)
                {
                    // Items that are not CheckPayment are skipped and their Success is left
                    // unchanged.
                    CurrentCheckItem = item as CheckPayment;
                    if (CurrentCheckItem == null) continue;
                    Log(element, CurrentCheckItem);
                    
                    // Finds the node that Log just added, using the check number as its name.
                    var itemLog = XmlHelper.GetElementByAttribute(element, "Name",
                                                    CurrentCheckItem.CheckNumber.ToString(
                                                        CultureInfo.InvariantCulture));
                    var isInserted = InsertCheckDetail(classCodeListId, CurrentCheckItem,itemLog);
                    XmlHelper.AddAttributesToElement(itemLog,
                                                     new Dictionary<string, string>
                                                         {{"Success", isInserted.ToString()}});
                    item.Success = isInserted;

                }
            }
            catch (Exception e)
            {
                // The element is still null if the failure happened before the GLObject node was
                // looked up.
                if (element != null)
                {
                    XmlHelper.AddAttributeToElement(element, "Error", e.Message);
                }

                if (items != null)
                {
                    // The group's ErrorInformation gets the message, so callers can see that the
                    // transfer stopped part way through.
                    items.ErrorInformation = e.Message;
                }
            }
        }
    }
}
