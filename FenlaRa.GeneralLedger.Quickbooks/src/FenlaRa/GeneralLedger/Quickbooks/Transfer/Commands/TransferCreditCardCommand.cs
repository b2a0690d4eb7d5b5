/*
 * Transfers the credit card payment items of a general ledger group into QuickBooks as bills or
 * vendor credits, all queued on one SDK batch that is run once at the end. Execute takes the
 * arguments given to MakeCommand, requires them to be QuickbookArgs, sets the shared
 * multi-currency option and then runs the transfer. Each payment item gets its own GLItem log
 * entry under a GLObject element and its own success flag, and may add an exchange gain or loss
 * entry to the same batch. The batch result, or any exception, is reported through LogHelper for
 * the whole group.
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
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
   /// <summary>
   /// Serves both as the factory and as the command it makes. A factory instance only needs
   /// MakeCommand, while the instance it makes carries Args and runs Execute.
   /// </summary>
   internal class TransferCreditCardCommand : ICommand, ICommandFactory<ArgsBase>
   {
      private const string NAME = "TransferCreditCardCommand";
      private const string DESCRIPTION = "";
      /// <summary>
      /// Used as the Name attribute of the GLObject log element, and used again to find that
      /// element right after it is added.
      /// </summary>
      private const string OBJECTNAME = "CreditCard Payments";


      #region Properties
      public ArgsBase Args { get; set; }
      /// <summary>
      /// Set by Execute from Args and null until then; TransferCreditCard reads its account codes,
      /// dates and log from it.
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
         // Each call returns a fresh instance, so each run keeps its own Args and QuickbookArgs.
         return new TransferCreditCardCommand() { Args = args };
      }

      public void Execute()
      {
         // Args of any other ArgsBase type make the cast null, and the command then does nothing
         // and logs nothing.
         QuickbookArgs = Args as QuickbookArgs;
         if (QuickbookArgs == null) return;

         // QbOptions is static, so this setting holds for later QuickBooks calls until another
         // command sets it.
         QbOptions.IsMultiCurrency = QuickbookArgs.IsMultiCurrency;
         if (QuickbookArgs == null) return;

         TransferCreditCard();
      }

      #endregion

      #region Non-Public Methods
      private void TransferCreditCard()
      {
         // Both are declared outside the try so the catch can report against them; either may
         // still be null there if the failure came early.
         XElement logElement = null;
         GeneralLedgerGroupObject groupObject = null;
         try
         {
            groupObject = Utilities.GetTransferObject(QuickbookArgs, GeneralledgerObjectType.CreditCard);
            // An empty or missing group adds no GLObject log entry and creates no batch.
            if (groupObject == null || !groupObject.Items.Any()) return;

            XmlHelper.AddChildToElement(QuickbookArgs.Log, "GLObject", new Dictionary<string, string>() { { "Name", OBJECTNAME } });

            logElement = XmlHelper.GetElementByAttribute(QuickbookArgs.Log, "Name", OBJECTNAME);
            // Every bill, credit and gain/loss entry built below goes into this one batch, and
            // nothing is sent until batch.Run after the loop.
            var batch = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();

            foreach (var item in groupObject.Items)
            {
               var payment = item as PaymentBase;
               // Items that are not PaymentBase are skipped without a GLItem entry, and their
               // Success is not set.
               if (payment == null) continue;

               Interop.QBFC13.IBillAdd bill = null;
               Interop.QBFC13.IVendorCreditAdd vendorCredit = null;
               // The sign of the amount picks the document: -50 builds a bill and 50 a vendor
               // credit. An amount of zero builds neither, so both are still null when passed to
               // InsertObject.
               if (item.Amount < 0)
               {
                  bill = PaymentHelper.CreateBillBase(
                      new PaymentInformation()
                      {
                         AccountsPayableAccount = QuickbookArgs.AccountsPayableAccountCode,
                         ExchangeRate = (float)payment.ConversionFactorAtPayment,
                         Log = logElement,
                         Memo = "FenlaRa CreditCard",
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
                         Memo = "FenlaRa CreditCard",
                         ReferenceNumber = QuickbookArgs.ReferenceNumber,
                         SdkBatch = batch,
                         TransactionDate = QuickbookArgs.EndDate,
                         Vendor = item.Vendor
                      });
               }

               //Once the bill is built, we need to add the accounts then check for exchange gains/losses.
               var classCodeListId = ListIdHelper.GetClassCodeListId(QuickbookArgs.ClassCode, logElement);
               XmlHelper.AddChildToElement(logElement, "GLItem", new Dictionary<string, string>() { { "Name", "CreditCard" } });
               // Every payment adds a GLItem named "CreditCard", so the one just added is the last.
               var itemLog = logElement.Elements("GLItem").Last();
               bool success = false;

               // A null credit card account code is looked up as an empty string. A null or empty
               // list id sends the item to the failure branch.
               var glItemListId = ListIdHelper.GetAccountListId(QuickbookArgs.CreditCardAccountCode ?? "", itemLog);
               if (!String.IsNullOrEmpty(glItemListId))
               {
                  // InsertObject gets both the bill and the credit, one or both of them null, and
                  // its result alone becomes the item's success; the gain or loss entry below does
                  // not change it.
                  success = PaymentHelper.InsertObject(QuickbookArgs, bill, vendorCredit, classCodeListId, payment, glItemListId, itemLog);

                  // This entry takes its rate from the item's ExchangeRate rather than the
                  // payment's conversion factor, and is dated at the period end.
                  if (payment.ExchangeGainOrLoss != 0)
                  {
                     //Exchange gain/loss here. Can't do this until we have a bill to reference.
                     PaymentHelper.AddExchangeGainLoss(
                         new ExchangeGainLossInformation()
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
                            Vendor = payment.Vendor
                         });
                  }
               }
               else
               {
                  //Couldn't locate the list Id.
                  item.FailureInformation = "ListId was not found for the associated account.";
                  // Amount is written with the invariant culture, so the log text is the same
                  // under any locale.
                  XmlHelper.AddChildToElement(itemLog, "Details", new Dictionary<string, string>()
					   {
						   {"FailureInformation", "The Quickbooks ListId was not found for the given account. Please verify this accounts configuration."},
						   {"Item", item.TransferObjectGrouping.ToString()},
						   {"Amount", item.Amount.ToString(CultureInfo.InvariantCulture)}
					   });
               }

               // Every logged item gets this attribute, and it is false when the list id lookup
               // failed.
               XmlHelper.AddAttributesToElement(itemLog, new Dictionary<string, string>
					{
						{"Success", success.ToString()}
					});

               item.Success = success;
            }

            // Runs the whole batch with this list of types. The per-item Success values were set
            // above and are not revised after the run.
            var success1 = batch.Run(new List<Type>
				{
					typeof (Interop.QBFC13.IBillAdd),
					typeof (Interop.QBFC13.IVendorCreditAdd),
               typeof(CreditCardPayment)
				});
            // The message is empty on success; on failure it points the reader to the per-item
            // log.
            LogHelper.LogSuccess(success1, groupObject, logElement, success1 ? "" : "Batch run failed. Please see log for more details.");
         }
         catch (Exception e)
         {
            // Any exception, including from batch creation or the run, marks the whole group
            // failed with the exception message.
            LogHelper.LogSuccess(false, groupObject, logElement, e.Message);
         }

      }
      #endregion
   }
}
