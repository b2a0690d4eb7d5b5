/*
 * Moves the container date filter between the report parameter list and the view model.
 * MakeCommand binds a new command to a view model and subscribes this factory's handler to its
 * change delegate. When the UI changes the value, the handler stores it in Parameters. When
 * Execute runs, it reads the stored ContainerDateFilter back out of Parameters and assigns it to
 * the view model property. CommandEnum is the key for both the lookup and the event filter.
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
    public class ContainerDateFilterCommand: ICommand, ICommandFactory
    {
        public void Execute()
        {
            // An unbound command quietly skips the copy instead of dereferencing null.
            if (Args == null)
                return;
            var parameterValue = ParameterValue.GetEnum<ContainerDateFilter>(Args.Parameters, CommandEnum);
            Args.ContainerDateFilter = parameterValue;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Changes meant for other parameter types reach this handler too and are ignored here.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;
            var viewReportParameterViewModel = sender as ViewReportParameterViewModel;
            if (viewReportParameterViewModel == null)
                return;
            // Value must unbox to ContainerDateFilter; a null or incompatible Value makes the cast
            // throw.
            ParameterValue.SetEnumValue(viewReportParameterViewModel.Parameters, CommandEnum, (ContainerDateFilter) propertyChangedEventArgs.Value);
        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.ContainerDateFilter; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new ContainerDateFilterCommand { Args = args };
            // The handler subscribed is the factory's own, which is harmless because it acts only
            // on sender. A null args throws on this line, and repeated calls stack up
            // subscriptions.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }


    }
}
