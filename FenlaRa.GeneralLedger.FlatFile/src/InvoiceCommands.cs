/*
 * Runs each invoice command factory from GetCommands.Invoice in order, giving all of them the same
 * Args object so they share its state.
 */
using FenlaRa.GeneralLedger.FlatFile.Commands;
using FenlaRa.GeneralLedger.Objects.Args;

namespace FenlaRa.GeneralLedger.FlatFile
{
    public class InvoiceCommands : Objects.BaseClasses.CommandBase
    {
        public override void Execute()
        {
            var commands = GetCommands.Invoice();

            foreach (var commandFactory in commands)
            {
                var command = commandFactory.MakeCommand(Args);
                command.Execute();
            }
        }
    }
}
