/*
 * Runs each command from GetCommands.Invoice in sequence, making each from the shared Args and
 * executing it straight away; nothing is caught, so a failing command stops the remaining ones.
 */
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer
{
    public class InvoiceCommands : CommandBase
    {
        public override void Execute()
        {
            var commands = GetCommands.Invoice();
            foreach (var command in commands)
            {
                ICommand newCommand = command.MakeCommand(Args);
                newCommand.Execute();
            }
        }
    }
}
