/*
 * Runs the buy transfer commands in GetCommands order on one shared Args object. An exception
 * escaping any command's Execute stops the commands after it.
 */
using FenlaRa.GeneralLedger.FlatFile.Commands;
using FenlaRa.GeneralLedger.Objects.Args;

namespace FenlaRa.GeneralLedger.FlatFile
{
    public class TransferCommands : Objects.BaseClasses.CommandBase
    {
        public override void Execute()
        {
            var commands = GetCommands.Buy();

            foreach (var commandFactory in commands)
            {
                var command = commandFactory.MakeCommand(Args);
                command.Execute();
            }
        }
    }
}
