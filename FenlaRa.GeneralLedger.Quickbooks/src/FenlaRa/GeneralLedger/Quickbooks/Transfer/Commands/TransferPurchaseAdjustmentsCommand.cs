/*
 * Sends purchase adjustment objects to QuickBooks by handing the args to
 * PurchaseHelper.TransferPurchases, with the "Purchase Adjustments" label and the
 * PurchaseAdjustment object type. Execute runs only when Args is QuickbookArgs. Before the
 * transfer, it copies the args' multi-currency flag into the static QbOptions. Apart from the
 * label and type, it follows the same pattern as TransferPurchasesCommand.
 */
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    internal class TransferPurchaseAdjustmentsCommand : ICommand, ICommandFactory<ArgsBase>
    {
        #region Constants

        private const string NAME = "TransferPurchaseAdjustmentsCommand";
        private const string DESCRIPTION = "";
        private const string OBJECTNAME = "Purchase Adjustments";

        #endregion Constants

        #region Properties

        /// <summary>
        /// Publicly settable here, unlike in TransferInvoiceCommand, so callers can also assign
        /// args after construction.
        /// </summary>
        public ArgsBase Args { get; set; }
        public QuickbookArgs QuickbookArgs { get; set; }

        #endregion Properties

        #region Implementation of ICommand

        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferPurchaseAdjustmentsCommand { Args = args };
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public string CommandDescription
        {
            get { return DESCRIPTION; }
        }

        public void Execute()
        {
            QuickbookArgs = Args as QuickbookArgs;
            if (QuickbookArgs != null)
            {
                // Set before the transfer so the helper's work sees this run's currency mode.
                // Because QbOptions is static, the value stays in place after this command
                // finishes.
                QbOptions.IsMultiCurrency = QuickbookArgs.IsMultiCurrency;

                if (QuickbookArgs != null)
                {
                    TransferPurchases();
                }
            }
        }

        #endregion Implementation of ICommand

        #region Methods

        private void TransferPurchases()
        {
            // OBJECTNAME goes to the helper as the label for this object kind, and the enum value
            // selects which objects are moved.
            PurchaseHelper.TransferPurchases(OBJECTNAME, GeneralledgerObjectType.PurchaseAdjustment, QuickbookArgs);
        }
        #endregion Methods
    }
}
