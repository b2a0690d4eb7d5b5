/*
 * Finds the factory whose CommandName equals the command name in the args and asks it for a
 * command bound to those args. GetCommands lists three plug-in commands, each pairing a command
 * name with the type name looked up in the plug-in file.
 */
using System.Collections.Generic;
using System.Linq;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;

namespace FenlaRa.GeneralLedger.Commands
{
    /// <summary>
    /// Builds the command named in the args; null when none has that name.
    /// </summary>
    public class CommandParser
    {
        private readonly IEnumerable<ICommandFactory<ArgsBase>> _availableCommands;

        public CommandParser(IEnumerable<ICommandFactory<ArgsBase>> availableCommands)
        {
            _availableCommands = availableCommands;
        }

        public ICommand ParseCommand(ArgsBase args)
        {
            // Names are compared case-sensitively, and when two factories share a name the first
            // one in the list wins.
            var commandFactory = _availableCommands.FirstOrDefault(cmd => cmd.CommandName == args.CommandName);
            return commandFactory == null ? null : commandFactory.MakeCommand(args);
        }
    }

    public static class GetCommands
    {
        public static IEnumerable<ICommandFactory<ArgsBase>> AllAvailable()
        {
            return new ICommandFactory<ArgsBase>[]
            {
                new PlugInCommand("PurchaseTransferCommand", "TransferCommands"),
                new PlugInCommand("InvoiceTransferCommand", "InvoiceCommands"),
                new PlugInCommand("CurrencyUpdateCommand", "CurrencyCommands")
            };
        }
    }
}
