/*
 * Runs the commands from GetCommands.Buy, but first confirms that a Quickbooks connection can be
 * obtained and logs the success. Each command is built from the shared Args and executed in turn.
 * Any error while connecting is rethrown as InvalidOperationException carrying only the original
 * message, so no command runs.
 */
using System;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer
{
    public class TransferCommands : CommandBase
    {
        public override void Execute()
        {
            TestConnection();
            var commands = GetCommands.Buy();
            foreach (var command in commands)
            {
                ICommand newCommand = command.MakeCommand(Args);
                newCommand.Execute();
            }
        }

        private void TestConnection()
        {
            try
            {
                var connection = QuickbooksConnection.Instance.GetConnectionManager();
                if(connection != null)
                    Logger.GetInstance.WriteToLog("Connection to Quickbooks Successful");
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException(exception.Message);
            }
        }
    }
}
