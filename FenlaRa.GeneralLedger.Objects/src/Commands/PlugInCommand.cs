using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;

namespace FenlaRa.GeneralLedger.Commands
{
    /// <summary>
    /// Runs the CommandBase class of the given name from the accounting plug-in named by
    /// Args.GeneralLedgerFileName (a path, or a file beside the program). Success starts true;
    /// a plug-in command clears it on failure.
    /// </summary>
    public class PlugInCommand : ICommandFactory<ArgsBase>, ICommand
    {
        private readonly string _typeName;

        public PlugInCommand(string commandName, string typeName)
        {
            CommandName = commandName;
            _typeName = typeName;
        }

        public string CommandName { get; private set; }

        public ArgsBase Args { get; private set; }

        public ICommand MakeCommand(ArgsBase args)
        {
            return new PlugInCommand(CommandName, _typeName) { Args = args };
        }

        public void Execute()
        {
            var fileName = Args.GeneralLedgerFileName;
            if (string.IsNullOrEmpty(fileName)) throw new InvalidOperationException("No general ledger file is configured.");

            var path = Path.IsPathRooted(fileName) ? fileName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            var type = Assembly.LoadFrom(path).GetTypes()
                .FirstOrDefault(t => t.Name == _typeName && typeof(CommandBase).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null) throw new InvalidOperationException(string.Format("'{0}' has no {1}.", fileName, _typeName));

            var command = (CommandBase)Activator.CreateInstance(type);
            command.Args = Args;
            Args.Success = true;
            command.Execute();
        }
    }
}
