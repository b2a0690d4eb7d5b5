/*
 * Copies the report's start-date parameter into the view model's StartDate. Execute looks for a
 * parameter whose type is StartDate and, only if one exists, reads its date through the helper.
 * The handler that MakeCommand subscribes checks the type and does nothing more.
 */
using System;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class StartDateCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            // A command with no view model, as when used only as a factory, does nothing.
            if (Args == null)
                return;

            var startParameter = Args.Parameters.FirstOrDefault(t => t.ParameterType == CommandEnum);
            // When Parameters holds no start-date entry, Execute returns here and StartDate keeps
            // its previous value.
            if (startParameter == null)
                return;

            var startDate = ParameterValue.GetDateTime(Args.Parameters, CommandEnum);

            Args.StartDate = startDate;
        }
        void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Nothing follows this check even for a matching type, so start-date changes reach
            // StartDate only through Execute.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;
        }
        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.StartDate; }
        }
        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var startDateCommand = new StartDateCommand()
                                       {
                                           Args =  args
                                       };
            // This subscribes the factory's handler, not the new command's, and throws when args
            // is null.
            startDateCommand.Args.PropertyChangedHandler += PropertyChangedHandler;
            return startDateCommand;
        }
    }
}
