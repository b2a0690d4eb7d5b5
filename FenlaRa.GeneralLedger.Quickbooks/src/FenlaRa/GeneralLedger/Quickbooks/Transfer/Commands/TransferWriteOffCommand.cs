/*
 * Transfers write-off payments to QuickBooks, with all items sharing one batch that runs once
 * after the loop. A negative amount creates a bill, a positive one a vendor credit, and zero
 * creates neither. For each item the command adds a GLItem log node, resolves the write-off
 * account and calls PaymentHelper.InsertObject with whichever object was created, plus an optional
 * exchange gain or loss. LogHelper.LogSuccess then records the result of the run for the whole
 * group.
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
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    internal class TransferWriteOffCommand : ICommand, ICommandFactory<ArgsBase>
    {
        private const string NAME = "TransferWriteOffCommand";
        private const string DESCRIPTION = "";
        private const string OBJECTNAME = "WriteOff Payments";

        public ArgsBase Args { get; set; }
        public QuickbookArgs QuickbookArgs { get; set; }

        public string CommandName { get { return NAME; } }

        public string CommandDescription { get { return DESCRIPTION; } }

        /// <summary>
        /// Returns a new instance for each args object, so QuickbookArgs is never shared between
        /// runs.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferWriteOffCommand() { Args = args };
        }

        /// <summary>
        /// Silently does nothing unless Args is a QuickbookArgs.
        /// </summary>
        public void Execute()
        {
            QuickbookArgs = Args as QuickbookArgs;

            if (QuickbookArgs != null)
            {
                QbOptions.IsMultiCurrency = QuickbookArgs.IsMultiCurrency;

                if (QuickbookArgs != null)
                {
                    TransferWriteOff();

                }
            }

        }
        private void TransferWriteOff()
        {
            XElement element = null;
            GeneralLedgerGroupObject items = null;
            try
            {
                // Items are fetched before the GLObject node is added, so an empty or null group
                // leaves no trace in the log.
                items = Utilities.GetTransferObject(QuickbookArgs, GeneralledgerObjectType.WriteOff);
                if (items == null || !items.Items.Any()) return;
                XmlHelper.AddChildToElement(QuickbookArgs.Log, "GLObject", new Dictionary<string, string> { { "Name", OBJECTNAME } });
                element = XmlHelper.GetElementByAttribute(QuickbookArgs.Log, "Name", OBJECTNAME);
                // One batch is shared by every write-off. Nothing is sent until Run is called
                // after the loop.
                var batch = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                foreach (var writeOff in items.Items)
                {
                    // Items that are not PaymentBase are skipped and their Success is left
                    // untouched.
                    var item = writeOff as PaymentBase;
                    if (item == null) continue;
                    
                    IBillAdd billAdd = null;
                    IVendorCreditAdd vendorCreditAdd = null;

                    // The sign of the amount picks the object. For example, -100 builds a bill, 40
                    // builds a vendor credit, and 0 leaves both null for InsertObject.
                    if(item.Amount < 0)
                    {
                        billAdd = PaymentHelper.CreateBillBase(new PaymentInformation()
                            {
                                AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                                ExchangeRate = (float)item.ConversionFactorAtPayment,
                                Log = element,
                                Memo = "FenlaRa WriteOff",
                                ReferenceNumber = QuickbookArgs.ReferenceNumber,
                                SdkBatch = batch,
                                TransactionDate = QuickbookArgs.EndDate,
                                Vendor = item.Vendor
                            });
                    }
                    else if(item.Amount > 0)
                    {
                        
                        vendorCreditAdd = PaymentHelper.CreateVendorCredit(new PaymentInformation()
                            {
                                AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                                ExchangeRate =(float) item.ConversionFactorAtPayment,
                                Log = element,
                                Memo = "FenlaRa WriteOff",
                                ReferenceNumber = QuickbookArgs.ReferenceNumber,
                                SdkBatch = batch,
                                TransactionDate =QuickbookArgs.EndDate,
                                Vendor = item.Vendor
                            });
                    }
                    // The class code is resolved inside the loop, so the lookup repeats for each
                    // write-off.
                    var classCodeListId = ListIdHelper.GetClassCodeListId(QuickbookArgs.ClassCode, element);
                    // Every item uses the name "WriteOff", so the node just added is taken as the
                    // last GLItem child rather than looked up by name.
                    XmlHelper.AddChildToElement(element, "GLItem", new Dictionary<string, string> { { "Name", "WriteOff" } });
                   
                    var itemLog = element.Elements("GLItem").Last();
                    var isInserted = false;
                    // A null write-off account code is passed as an empty string; an empty list id
                    // sends the item down the failure path.
                    var accountListId = ListIdHelper.GetAccountListId(QuickbookArgs.WriteOffAccountCode ?? "", itemLog);
                    if (!String.IsNullOrEmpty(accountListId))
                    {
                        // The item is cast to WriteOffPayment here. Any other PaymentBase throws,
                        // which goes to the outer catch and stops the whole transfer.
                        isInserted = PaymentHelper.InsertObject(QuickbookArgs, billAdd, vendorCreditAdd,
                                                                classCodeListId,
                            (WriteOffPayment)item, accountListId, itemLog);
                        // The gain or loss is added only when the write-off account resolved, and
                        // it is queued into the same shared batch.
                        if (item.ExchangeGainOrLoss != decimal.Zero)
                        {
                            PaymentHelper.AddExchangeGainLoss(new ExchangeGainLossInformation()
                                {
                                    AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                                    Amount = item.ExchangeGainOrLoss,
                                    ExchangeGainLossAccount = QuickbookArgs.DefaultExchangeGainOrLossCode,
                                    ExchangeRate = (float)writeOff.ExchangeRate,
                                    Log = itemLog,
                                    Memo = item.ToString(),
                                    ReferenceNumber = QuickbookArgs.ReferenceNumber,
                                    SdkBatch = batch,
                                    TransactionDate = QuickbookArgs.EndDate,
                                    Vendor = item.Vendor
                                });
                        }
                        
                    }
                    else
                    {
                        // Assigns rather than appends, so any earlier failure text on the item is
                        // replaced.
                        writeOff.FailureInformation = "ListId was not found for the associated account.";
                        XmlHelper.AddChildToElement(itemLog, "Details",
                                                                                  new Dictionary<string, string>
                                                                                      {
                                                                                          {
                                                                                              "FailureInformation",
                                                                                              "The Quickbooks ListId was not found for the given account. Please verify this accounts configuration. Account names are case sensitive."
                                                                                          },
                                                                                          {
                                                                                              "Item",
                                                                                              writeOff.
                                                                                                  TransferObjectGrouping.
                                                                                                  ToString()
                                                                                          },
                                                                                          {"Amount", writeOff.Amount.ToString()}
                                                                                      });
                    }
                    // Records the result of InsertObject before the batch has run. The outcome of
                    // the run is logged separately after the loop.
                    XmlHelper.AddAttributesToElement(itemLog, new Dictionary<string, string> {{"Success", isInserted.ToString()}});
                    writeOff.Success = isInserted;
                }
                // A single run covers every queued bill, vendor credit and gain or loss entry, and
                // its result is reported once for the whole group.
                var isSucess = batch.Run(new List<Type> { typeof(IVendorCreditAdd), typeof(IBillAdd), typeof(WriteOffPayment) });
               LogHelper.LogSuccess(isSucess, items, element, !isSucess ? "Batch run failed. Please see log for more details." : "");
            }
            catch (Exception e)
            {
                // An exception ends the loop and skips the batch run, so nothing queued so far is
                // sent; the group is logged as failed.
                LogHelper.LogSuccess(false, items, element, e.Message);
            }
        }
    }
}
