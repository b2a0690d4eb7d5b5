/*
 * Supplies the factory sets a CommandParser can search, grouped by transfer kind. Each call builds
 * a new array of new factory instances, and their MakeCommand creates the commands that actually
 * run.
 */
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    static class GetCommands
    {
        /// <summary>
        /// Eight factories for the purchase-side transfers; array order only matters to
        /// CommandParser if two of them share a CommandName.
        /// </summary>
        public static IEnumerable<ICommandFactory<ArgsBase>> Buy()
        {
            return new ICommandFactory<ArgsBase>[]
            {
                new TransferPurchasesCommand(),
                new TransferPurchaseAdjustmentsCommand(),
                new TransferWriteOffCommand(),
                new TransferCashCommand(),
                new TransferChecksCommand(),
                new TransferEzCashCommand(),
                new TransferTaxCommand(),
                new TransferCreditCardCommand()
            };
        }

        public static IEnumerable<ICommandFactory<ArgsBase>> Invoice()
        {
            return new ICommandFactory<ArgsBase>[]
            {
                new TransferInvoiceCommand()
            };
        }

        public static IEnumerable<ICommandFactory<ArgsBase>> Currency()
        {
            return new ICommandFactory<ArgsBase>[]
            {
                new GetCurrenciesCommand()
            };
        }
    }
}
