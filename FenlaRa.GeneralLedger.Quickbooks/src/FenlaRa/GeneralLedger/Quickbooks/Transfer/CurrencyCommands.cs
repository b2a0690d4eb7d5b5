/*
 * Runs each command from GetCommands.Currency in turn, building it from the shared Args and
 * executing it at once; an exception from any command stops the rest.
 */
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer
{
    public class CurrencyCommands : CommandBase
    {
        public override void Execute()
        {
            var commands = GetCommands.Currency();
            foreach (var command in commands)
            {
                ICommand newCommand = command.MakeCommand(Args);
                newCommand.Execute();
            }
        }
    }
}
