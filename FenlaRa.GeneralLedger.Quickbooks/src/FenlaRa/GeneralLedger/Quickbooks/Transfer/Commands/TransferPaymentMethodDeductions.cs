/*
 * Sends payment method deductions from a QuickbookArgs transfer to QuickBooks as bills or vendor
 * credits and records each step in an XML log. Execute casts the stored args, copies the
 * multi-currency flag to QbOptions, and then builds every request into one batch taken from the
 * QuickbooksConnection singleton. A negative amount becomes a bill and a positive amount a vendor
 * credit; each item gets its own GLItem log element and is passed to PaymentHelper.InsertObject
 * only when the deduction account resolves to a list ID. The batch runs once at the end, and
 * LogHelper.LogSuccess records the overall outcome or the exception message.
 */
using System;
using System.Collections.Generic;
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
    class TransferPaymentMethodDeductions : ICommand, ICommandFactory<ArgsBase>
    {
        private const string NAME = "TransferPaymentMethodDeductionsCommand";
        private const string DESCRIPTION = "";

        private const string OBJECTNAME = "PaymentMethodDeductions";
        public ArgsBase Args { get; set; }

        public QuickbookArgs QuickbookArgs { get; set; }

        public string CommandName
        {
            get { return NAME; }
        }

        public string CommandDescription
        {
            get { return ""; }
        }

        /// <summary>
        /// Only Args is set here; QuickbookArgs is derived from it when Execute runs.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            var command = new TransferPaymentMethodDeductions {Args = args};
            return command;
        }

        public void Execute()
        {
            // If the args are not QuickbookArgs, Execute does nothing and writes no log.
            QuickbookArgs = Args as QuickbookArgs;
            if (QuickbookArgs != null)
            {
                // The flag is set before TransferCash, so QbOptions holds this transfer's setting
                // while its requests are built.
                QbOptions.IsMultiCurrency = QuickbookArgs.IsMultiCurrency;
                TransferCash();
            }
        }

        private void TransferCash()
        {
            XElement log = null;
            GeneralLedgerGroupObject paymentMethodDeductionObject = null;
            try
            {
                paymentMethodDeductionObject = Utilities.GetTransferObject(QuickbookArgs, GeneralledgerObjectType.PaymentMethodDeduction);
                // When there is no object or it has no items, nothing is logged or sent.
                if (paymentMethodDeductionObject == null || !paymentMethodDeductionObject.Items.Any()) return;
                // A GLObject element named after OBJECTNAME is added and then looked up by that
                // name; it becomes the parent of every item's log entry.
                XmlHelper.AddChildToElement(QuickbookArgs.Log, "GLObject", new Dictionary<string, string> { { "Name", OBJECTNAME } });
                log = XmlHelper.GetElementByAttribute(QuickbookArgs.Log, "Name", OBJECTNAME);

                // All items share this batch, so no request is sent until the single Run call
                // after the loop.
                var batch = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                foreach (var item in paymentMethodDeductionObject.Items)
                {
                    var cash = item as PaymentBase;
                    if (cash == null) continue;
                    Interop.QBFC13.IBillAdd billAdd = null;
                    Interop.QBFC13.IVendorCreditAdd vendorCreditAdd = null;

                    // Example: an amount of -50 builds a bill and 50 builds a vendor credit; an
                    // amount of exactly 0 builds neither, and both are passed to InsertObject as
                    // null.
                    if (cash.Amount < 0)
                    {
                        billAdd = PaymentHelper.CreateBillBase(new PaymentInformation
                        {
                            AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                            ExchangeRate = (float)cash.ConversionFactorAtPayment,
                            Log = log,
                            Memo = "FenlaRa Paymentmethod Deductions",
                            ReferenceNumber = QuickbookArgs.ReferenceNumber,
                            SdkBatch = batch,
                            TransactionDate = QuickbookArgs.EndDate,
                            Vendor = cash.Vendor
                        });
                    }
                    else if (cash.Amount > 0)
                    {
                        vendorCreditAdd = PaymentHelper.CreateVendorCredit(new PaymentInformation
                        {
                            AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                            ExchangeRate = (float)cash.ConversionFactorAtPayment,
                            Log = log,
                            Memo = "FenlaRa Paymentmethod Deductions",
                            ReferenceNumber = QuickbookArgs.ReferenceNumber,
                            SdkBatch = batch,
                            TransactionDate = QuickbookArgs.EndDate,
                            Vendor = cash.Vendor
                        });
                    }

                    // The class code list ID is resolved once per item, and the GLObject log
                    // element is passed to the lookup.
                    var classCode = Objects.ListIdHelper.GetClassCodeListId(QuickbookArgs.ClassCode, log);
                    // A "Paymentmethod Deductions" element is added for each item, so the one just
                    // added is the last and each item's details go under its own element.
                    XmlHelper.AddChildToElement(log, "GLItem", new Dictionary<string, string> { { "Name", "Paymentmethod Deductions" } });
                    var itemElement = log.Elements("GLItem").Last();
                    var success = false;
                    // A null deduction code is passed as an empty string; the lookup receives the
                    // item's own log element.
                    var accountListId = Objects.ListIdHelper.GetAccountListId(QuickbookArgs.PaymentMethodDeductionCode ?? "", itemElement);
                    if (!string.IsNullOrEmpty(accountListId))
                    {
                        success = PaymentHelper.InsertObject(QuickbookArgs, billAdd, vendorCreditAdd, classCode, cash, accountListId, itemElement);
                    }
                    else
                    {
                        // Without an account list ID the item is not inserted, the failure is
                        // logged with the amount in invariant culture, and success stays false.
                        item.FailureInformation = "ListId was not found for the associated account.";
                        XmlHelper.AddChildToElement(itemElement, "Details", new Dictionary<string, string>
                        {
                            { "FailureInformation", "The Quickbooks ListId was not found for the given account. Please verify this accounts configuration." },
                            { "Item", item.TransferObjectGrouping.ToString() },
                            { "Amount", item.Amount.ToString(System.Globalization.CultureInfo.InvariantCulture) }
                        });
                    }
                    // The Success attribute and the item's flag reflect only the building of its
                    // request, since the batch has not run yet.
                    XmlHelper.AddAttributesToElement(itemElement, new Dictionary<string, string> { { "Success", success.ToString() } });
                    item.Success = success;
                }
                var result = batch.Run(new List<Type>
                {
                    typeof (Interop.QBFC13.IBillAdd), typeof (Interop.QBFC13.IVendorCreditAdd),
                    typeof (PaymentMethodDeduction)
                });
                // The batch result is recorded for the whole group; on failure the message points
                // to the log for details.
                LogHelper.LogSuccess(result, paymentMethodDeductionObject, log,
                    !result ? "Batch run failed. Please see log for more details." : "");
            }
            catch (Exception ex)
            {
                // If the exception came before the GLObject element was created, log, and possibly
                // the group object too, are still null when passed here.
                LogHelper.LogSuccess(false, paymentMethodDeductionObject, log, ex.Message);
            }
        }
    }
}
