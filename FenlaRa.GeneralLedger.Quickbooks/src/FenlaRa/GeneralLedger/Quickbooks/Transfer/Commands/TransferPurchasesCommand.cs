/*
 * Sends purchase objects to QuickBooks by handing the args to PurchaseHelper.TransferPurchases,
 * with the "Purchases" label and the Purchase object type. Execute does nothing unless Args is
 * QuickbookArgs. Before the transfer, it copies the args' multi-currency flag into the static
 * QbOptions. Apart from the label and type, it follows the same pattern as
 * TransferPurchaseAdjustmentsCommand.
 */
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    internal class TransferPurchasesCommand : ICommand, ICommandFactory<ArgsBase>
    {
        #region Constants

        private const string NAME = "TransferPurchasesCommand";
        private const string DESCRIPTION = "";
        private const string OBJECTNAME = "Purchases";

        #endregion Constants

        #region Properties

        public ArgsBase Args { get; set; }
        public QuickbookArgs QuickbookArgs { get; set; }

        #endregion Properties

        #region Implementation of ICommand

        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferPurchasesCommand {Args = args};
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
                // Must come before TransferPurchases so the helper runs in this run's currency
                // mode. Because QbOptions is static, the setting remains after Execute returns.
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
            // The Purchase object type selects which objects the helper moves, and OBJECTNAME is
            // passed as their label.
            PurchaseHelper.TransferPurchases(OBJECTNAME, GeneralledgerObjectType.Purchase, QuickbookArgs);
        }
        #endregion Methods
    }
}
