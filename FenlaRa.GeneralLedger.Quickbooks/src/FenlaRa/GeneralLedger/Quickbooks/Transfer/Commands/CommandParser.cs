/*
 * Picks a command by name: ParseCommand finds the factory whose CommandName equals
 * args.CommandName among those given to the constructor, then has that factory build a command
 * from the same args.
 */
using System.Collections.Generic;
using System.Linq;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    class CommandParser
    {
        private readonly IEnumerable<ICommandFactory<ArgsBase>> _availableCommands;

        public CommandParser(IEnumerable<ICommandFactory<ArgsBase>> availableCommands)
        {
            _availableCommands = availableCommands;
        }

        public ICommand ParseCommand(ArgsBase args)
        {
            ICommandFactory<ArgsBase> commandFactory = FindRequestedCommand(args.CommandName);
            return commandFactory.MakeCommand(args);
        }

        private ICommandFactory<ArgsBase> FindRequestedCommand(string commandName)
        {
            // The match is exact and case-sensitive; if two factories share a name, the first in
            // the sequence wins.
            return _availableCommands.FirstOrDefault(cmd => cmd.CommandName == commandName);
        }
    }
}
