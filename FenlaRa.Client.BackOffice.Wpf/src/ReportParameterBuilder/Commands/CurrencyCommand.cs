/*
 * Carries the selected currency, stored as a Guid, between the report parameter list and the view
 * model. MakeCommand binds a command to a view model and subscribes this factory's handler to its
 * change delegate. The handler writes each changed Guid into Parameters. Execute reads the Guid
 * stored under CommandEnum and assigns it to CurrencyId.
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
    public class CurrencyCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            // With no bound view model, Execute does nothing.
            if (Args == null)
                return;
            var parameterValue = ParameterValue.GetGuidValue(Args.Parameters, CommandEnum);
            Args.CurrencyId = parameterValue;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only changes tagged with the currency key are handled; all others pass through
            // unchanged.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;
            var viewReportParameterViewModel = sender as ViewReportParameterViewModel;
            if (viewReportParameterViewModel == null)
                return;
            // Value must be a boxed Guid; unboxing null or any other type throws.
            ParameterValue.SetGuidValue(viewReportParameterViewModel.Parameters, CommandEnum, (Guid)propertyChangedEventArgs.Value);
        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.Currency; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new CurrencyCommand { Args = args };
            // The handler subscribed belongs to the factory, but it acts on sender, so the result
            // is the same. A null args throws here, and repeated calls add more subscriptions.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }


    }
}
