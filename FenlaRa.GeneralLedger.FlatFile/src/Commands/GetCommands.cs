/*
 * Supplies the ordered lists of command factories that the transfer and invoice runners iterate.
 * Each call builds a new array, and array order is the order in which the commands run.
 */
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;

namespace FenlaRa.GeneralLedger.FlatFile.Commands
{
    internal static class GetCommands
    {
        /// <summary>
        /// The commands run in this order. Because they share one args object, an earlier command's
        /// file and header flags decide whether later ones append to the file and whether they
        /// repeat the header.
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
                       };
        }

        public static IEnumerable<ICommandFactory<ArgsBase>> Currency()
        {

            // The array is empty, so a runner iterating it creates and executes nothing.
            return new ICommandFactory<ArgsBase>[]
                       {
                       };
        }

        public static IEnumerable<ICommandFactory<ArgsBase>> Invoice()
        {

            return new ICommandFactory<ArgsBase>[]
                       {
                          new TransferInvoiceCommand(), 
                       };
        }
    }
}
