/*
 * Posts the period's cash payments to QuickBooks through one batch. Execute accepts only
 * QuickbookArgs and copies its multi-currency flag into the shared QbOptions. TransferCash then
 * loads the Cash transfer group and opens a "Cash Payments" log element. For each payment it
 * builds a bill or vendor credit, plus any exchange gain or loss, against a single SDKBatch. Each
 * item's log entry and Success flag reflect only its account lookup and insert; the batch is run
 * once after the loop and its result is reported for the whole group.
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
    class TransferCashCommand : ICommand, ICommandFactory<ArgsBase>
    {
        /// <summary>
        /// CommandParser matches this against ArgsBase.CommandName to select this command.
        /// </summary>
        private const string NAME = "TransferCashCommand";
        private const string DESCRIPTION = "";
        /// <summary>
        /// Name attribute of the group's GLObject log element, used both to create it and to find
        /// it again.
        /// </summary>
        private const string OBJECTNAME = "Cash Payments";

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

        /// <summary>
        /// The instance held in GetCommands acts only as a factory; each call returns a fresh
        /// command carrying the args, and Execute runs on that one.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferCashCommand
            {
                Args = args
            };
        }

        public void Execute()
        {
            QuickbookArgs = Args as QuickbookArgs;
            if (QuickbookArgs != null)
            {
                // QbOptions is static, so the flag set here stays in effect for later code until
                // something else assigns it.
                QbOptions.IsMultiCurrency = QuickbookArgs.IsMultiCurrency;
                if (QuickbookArgs != null) TransferCash();
            }
        }

        private void TransferCash()
        {
            XElement log = null;
            GeneralLedgerGroupObject group = null;

            try
            {
                group = Utilities.GetTransferObject(QuickbookArgs, GeneralledgerObjectType.Cash);
                // A missing or empty group returns before any log element is added, so nothing is
                // logged for it.
                if ((group == null) || (!group.Items.Any())) return;

                //Setup Log
                QuickbookArgs.Log.AddChildToElement("GLObject", new Dictionary<string, string>
                {
                    {"Name", OBJECTNAME}
                });

                log = QuickbookArgs.Log.GetElementByAttribute("Name", OBJECTNAME);

                // The same batch is handed to every bill, credit and gain-or-loss helper below and
                // run once after the loop.
                SDKBatch sdk = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();

                foreach (GeneralLedgerObjectBase item in group.Items)
                {
                    var payment = item as PaymentBase;

                    if (payment == null)
                        continue;

                    Interop.QBFC13.IBillAdd bill = null;
                    Interop.QBFC13.IVendorCreditAdd credit = null;

                    // The sign picks the document: a negative amount builds a bill and a positive
                    // one a vendor credit. Zero builds neither, so both are passed to InsertObject
                    // as null.
                    if (payment.Amount < 0)
                    {
                        bill = PaymentHelper.CreateBillBase(
                            new PaymentInformation
                            {
                                AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                                ExchangeRate = (float) payment.ConversionFactorAtPayment,
                                Log = log,
                                Memo = "FenlaRa Cash",
                                ReferenceNumber = QuickbookArgs.ReferenceNumber,
                                SdkBatch = sdk,
                                TransactionDate = QuickbookArgs.EndDate,
                                Vendor = payment.Vendor
                            });
                    }
                    else if (payment.Amount > 0)
                    {
                        credit = PaymentHelper.CreateVendorCredit(new PaymentInformation
                        {
                                AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                                ExchangeRate = (float)payment.ConversionFactorAtPayment,
                                Log = log,
                                Memo = "FenlaRa Cash",
                                ReferenceNumber = QuickbookArgs.ReferenceNumber,
                                SdkBatch = sdk,
                                TransactionDate = QuickbookArgs.EndDate,
                                Vendor = payment.Vendor
                        });
                    }

                    // The class lookup is given the group element, while the account lookup below
                    // gets this payment's own item element.
                    string classId = ListIdHelper.GetClassCodeListId(QuickbookArgs.ClassCode, log);
                    log.AddChildToElement("GLItem", new Dictionary<string, string>
                    {
                        {"Name", "Cash"}
                    });

                    // Every payment adds a GLItem named "Cash", so the one just added is the last.
                    XElement logItem = log.Elements("GLItem").Last(e => (string) e.Attribute("Name") == "Cash");

                    var success = false;
                    // A null CashAccountCode is looked up as an empty string; an empty or null id
                    // then takes the failure branch.
                    string accountId = ListIdHelper.GetAccountListId(QuickbookArgs.CashAccountCode ?? "", logItem);

                    if (!string.IsNullOrEmpty(accountId))
                    {
                        // success reflects this insert only; a later batch failure changes neither
                        // it nor item.Success.
                        success = PaymentHelper.InsertObject(QuickbookArgs, bill, credit, classId, payment, accountId, logItem);

                        // The gain or loss is recorded only when the cash account id was found. It
                        // uses the item's exchange rate rather than the rate at payment, and it is
                        // dated at the period end.
                        if (payment.ExchangeGainOrLoss != 0)
                        {
                            PaymentHelper.AddExchangeGainLoss(
                                new ExchangeGainLossInformation(
                                    )
                                {
                                    AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                                    Amount = payment.ExchangeGainOrLoss,
                                    ExchangeGainLossAccount = QuickbookArgs.DefaultExchangeGainOrLossCode,
                                    ExchangeRate = (float) item.ExchangeRate,
                                    Log = logItem,
                                    Memo = payment.ToString(),
                                    ReferenceNumber = QuickbookArgs.ReferenceNumber,
                                    SdkBatch = sdk,
                                    TransactionDate = QuickbookArgs.EndDate,
                                    Vendor = payment.Vendor
                                });
                        }
                    }
                    else
                    {
                        // item.Success ends false for this payment, and the Details child records
                        // its grouping and its invariant-culture amount.
                        item.FailureInformation = "ListId was not found for the associated account.";
                        logItem.AddChildToElement("Details", new Dictionary<string, string>
                        {
                            {"FailureInformation", "The Quickbooks ListId was not found for the given account. Please verify this accounts configuration."},
                            {"Item", item.TransferObjectGrouping.ToString()},
                            {"Amount", item.Amount.ToString(CultureInfo.InvariantCulture)}
                        });
                    }
                    logItem.AddAttributesToElement(
                        new Dictionary<string, string>
                        {
                            {"Success", success.ToString()}
                        });

                    item.Success = success;
                }

                // Runs the batch once for all payments, given the bill, vendor-credit and
                // CashPayment types; its result decides the message LogHelper records for the
                // whole group.
                bool success2 = sdk.Run(new List<Type>
            {
                typeof (Interop.QBFC13.IBillAdd),
                typeof (Interop.QBFC13.IVendorCreditAdd),
                typeof (CashPayment)
            });
                LogHelper.LogSuccess(
                    success2,
                    group,
                    log,
                    !success2 ? "Batch run failed. Please see log for more details." : "");
            }
            catch (Exception ex)
            {
                // Any exception lands here, including one from the group lookup before log is set;
                // in that case log is still null when passed on.
                LogHelper.LogSuccess(false, group, log, ex.Message);
            }
        }
    }
}
