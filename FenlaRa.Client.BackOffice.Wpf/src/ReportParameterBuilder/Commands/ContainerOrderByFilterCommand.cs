/*
 * Links the container order-by choice in the report parameter list to the view model. MakeCommand
 * creates a command bound to the given view model and attaches this factory's handler to that view
 * model's change delegate. The handler pushes each changed ContainerOrderByFilter into Parameters.
 * Execute pulls the stored value from Parameters into ContainerOrderByFilter. The two steps share
 * the Parameters collection and use CommandEnum to locate their entry.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class ContainerOrderByFilterCommand: ICommand, ICommandFactory
    {
        public void Execute()
        {
            // A command with no view model has nothing to update, so it returns.
            if (Args == null)
                return;
            var parameterValue = ParameterValue.GetEnum<ContainerOrderByFilter>(Args.Parameters, CommandEnum);
            Args.ContainerOrderByFilter = parameterValue;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Each subscribed handler sees all changes, so this one acts only when the change is
            // tagged with its own key.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;
            var viewReportParameterViewModel = sender as ViewReportParameterViewModel;
            if (viewReportParameterViewModel == null)
                return;
            // If Value is null or not unboxable to ContainerOrderByFilter, the cast throws before
            // anything is stored.
            ParameterValue.SetEnumValue(viewReportParameterViewModel.Parameters, CommandEnum, (ContainerOrderByFilter) propertyChangedEventArgs.Value);
        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.ContainerOrderByFilter; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new ContainerOrderByFilterCommand { Args = args };
            // Attaches the factory's handler, not the new command's; the handler relies only on
            // sender, so the result is the same. args must not be null, and every call adds
            // another subscription.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }


    }
}
