/*
 * Sends the EzCash payment items of a general ledger group to QuickBooks, turning each item into a
 * bill or a vendor credit on a shared SDK batch that is run once after all items are built.
 * Execute converts the arguments supplied through MakeCommand to QuickbookArgs, sets the static
 * multi-currency option and starts the transfer. For each item, a GLItem log entry records the
 * outcome, and an exchange gain or loss entry is added when the payment has one. LogHelper logs
 * the batch outcome, or any exception message, for the whole group.
 */
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
   /// <summary>
   /// MakeCommand returns a new instance that carries the Args, and Execute is meant to run on that
   /// instance. A factory instance built without Args returns at the first check.
   /// </summary>
   internal class TransferEzCashCommand : ICommand, ICommandFactory<ArgsBase>
   {
      private const string NAME = "TransferEzCashCommand";
      private const string DESCRIPTION = "";
      /// <summary>
      /// Serves as the Name of the GLObject log element and as the key used to look that element up
      /// right after adding it.
      /// </summary>
      private const string OBJECTNAME = "EzCash Payments";

      #region Properties

      public ArgsBase Args { get; set; }
      /// <summary>
      /// Filled by Execute, and TransferEzCash relies on it being non-null.
      /// </summary>
      public QuickbookArgs QuickbookArgs { get; set; }

      public string CommandName
      {
         get{ return NAME; }
      }

      public string CommandDescription
      {
         get { return DESCRIPTION; }
      }
      #endregion

      #region Public Methods
      public ICommand MakeCommand(ArgsBase args)
      {
         return new TransferEzCashCommand() { Args = args };
      }

      public void Execute()
      {
         QuickbookArgs = Args as QuickbookArgs;
         // An argument of the wrong type ends the command without any log entry.
         if (QuickbookArgs == null) return;

         // This is a static option shared with other QuickBooks code, so it stays set after this
         // command returns.
         QbOptions.IsMultiCurrency = QuickbookArgs.IsMultiCurrency;
         if (QuickbookArgs == null) return;

         TransferEzCash();
      }
      #endregion

      #region Non-Public Methods

      private void TransferEzCash()
      {
         // Kept outside the try for the catch to use; either may be null there.
         XElement logElement = null;
         GeneralLedgerGroupObject groupObject = null;
         try
         {

            groupObject = Utilities.GetTransferObject(QuickbookArgs, GeneralledgerObjectType.EzCash);
            // With nothing to transfer, no log element and no batch are created.
            if (groupObject == null || !groupObject.Items.Any()) return;

            XmlHelper.AddChildToElement(QuickbookArgs.Log, "GLObject", new Dictionary<string, string>() {{"Name", OBJECTNAME}});

            logElement = XmlHelper.GetElementByAttribute(QuickbookArgs.Log, "Name", OBJECTNAME);
            // Every bill, credit and gain/loss entry of this group shares this batch, and nothing
            // reaches QuickBooks until Run.
            var batch = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
            foreach (var item in groupObject.Items)
            {
               var payment = item as PaymentBase;
               // Items that are not payments are skipped and get no GLItem entry and no Success
               // value.
               if (payment == null) continue;

               Interop.QBFC13.IBillAdd bill = null;
               Interop.QBFC13.IVendorCreditAdd vendorCredit = null;
               // The sign picks the document: -20 becomes a bill and 20 a vendor credit. An amount
               // of 0 builds neither, so InsertObject receives two nulls.
               if (item.Amount < 0)
               {
                  bill = PaymentHelper.CreateBillBase(
                      new PaymentInformation()
                      {
                         AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                         ExchangeRate = (float)payment.ConversionFactorAtPayment,
                         Log = logElement,
                         Memo = "FenlaRa EZCash",
                         ReferenceNumber = QuickbookArgs.ReferenceNumber,
                         SdkBatch = batch,
                         TransactionDate = QuickbookArgs.EndDate,
                         Vendor = item.Vendor
                      });
               }
               else if (item.Amount > 0)
               {
                  vendorCredit = PaymentHelper.CreateVendorCredit(
                      new PaymentInformation()
                      {
                         AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                         ExchangeRate = (float)payment.ConversionFactorAtPayment,
                         Log = logElement,
                         Memo = "FenlaRa EZCash",
                         ReferenceNumber = QuickbookArgs.ReferenceNumber,
                         SdkBatch = batch,
                         TransactionDate = QuickbookArgs.EndDate,
                         Vendor = item.Vendor
                      });
               }


               //Once the bill is built, we need to add the accounts then check for exchange gains/losses.
               var classCodeListId = ListIdHelper.GetClassCodeListId(QuickbookArgs.ClassCode, logElement);
               XmlHelper.AddChildToElement(logElement, "GLItem", new Dictionary<string, string>() { { "Name", "EzCash" } });
               // Every payment adds a GLItem named "EzCash", so the one just added is the last.
               var itemLog = logElement.Elements("GLItem").Last();
               bool success = false;

               // A null EzCash account code is looked up as an empty string, and a missing list id
               // makes this item fail.
               var accountListId = ListIdHelper.GetAccountListId(QuickbookArgs.EzCashAccountCode ?? "", itemLog);
               if (!String.IsNullOrEmpty(accountListId))
               {
                  // The item's success is the InsertObject result alone; a gain or loss entry
                  // added after it does not change it.
                  success = PaymentHelper.InsertObject(QuickbookArgs, bill, vendorCredit, classCodeListId, payment, accountListId, itemLog);

                  // The gain or loss entry uses the item's ExchangeRate, not the payment's
                  // conversion factor used for the bill or credit. It is dated at the period end,
                  // like the bill or credit.
                  if (payment.ExchangeGainOrLoss != 0)
                  {
                     //Exchange gain/loss here. Can't do this until we have a bill to reference.
                     PaymentHelper.AddExchangeGainLoss(new ExchangeGainLossInformation()
                     {
                        AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                        Amount = payment.ExchangeGainOrLoss,
                        ExchangeGainLossAccount = QuickbookArgs.DefaultExchangeGainOrLossCode,
                        ExchangeRate = (float)item.ExchangeRate,
                        Log = itemLog,
                        Memo = payment.ToString(),
                        ReferenceNumber = QuickbookArgs.ReferenceNumber,
                        SdkBatch = batch,
                        TransactionDate = QuickbookArgs.EndDate,
                        Vendor = payment.Vendor,
                     });
                  }
               }
               else
               {
                  //Couldn't locate the list Id. Log it
                  item.FailureInformation = "ListId was not found for the associated account.";
                  // Amount is formatted with the current culture, so its decimal separator follows
                  // the machine's settings.
                  XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>()
					   {
						   {"FailureInformation", "The Quickbooks ListId was not found for the given account. Please verify this accounts configuration."},
						   {"Item", item.TransferObjectGrouping.ToString()},
						   {"Amount", item.Amount.ToString()}
					   });
               }

               // Every logged item gets this attribute, and it is false on the failure branch.
               XmlHelper.AddAttributesToElement(itemLog, new Dictionary<string, string>
				   {
					   {"Success", success.ToString()}
				   });

               item.Success = success;
            }

            // Bill, vendor credit and cash payment types are handed to the batch run. The per-item
            // Success values were already set and are not revised here after it.
            var success1 = batch.Run(new List<Type>
				{
					typeof (Interop.QBFC13.IBillAdd),
					typeof (Interop.QBFC13.IVendorCreditAdd),
               typeof(CashPayment)
				});
            // A successful run logs an empty message; a failed one points the reader to the detail
            // log.
            LogHelper.LogSuccess(success1, groupObject, logElement, success1 ? "" : "Batch run failed. Please see log for more details.");
         }
         catch (Exception e)
         {
            // Any exception from the lookups, the batch or its run marks the group failed with the
            // exception message.
            LogHelper.LogSuccess(false, groupObject, logElement, e.Message);
         }

      }
      #endregion
   }
}
