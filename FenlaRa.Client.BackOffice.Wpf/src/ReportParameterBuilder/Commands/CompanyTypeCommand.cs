/*
 * Keeps the company-type report parameter and the view model in step in both directions.
 * MakeCommand binds a new command to a view model and hooks this factory's handler onto that view
 * model's change delegate. Execute later copies the stored CompanyType out of Parameters into
 * CompanyTypeFilter, and the handler writes changed values back into Parameters. Both directions
 * find the entry by CommandEnum.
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
    public class CompanyTypeCommand: ICommand, ICommandFactory
    {
        public void Execute()
        {
            // With no bound view model there is nothing to read, so the call does nothing.
            if (Args == null)
                return;
            var parameterValue = ParameterValue.GetEnum<CompanyType>(Args.Parameters, CommandEnum);
            Args.CompanyTypeFilter = parameterValue;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A multicast delegate calls every subscribed handler for every change, so only
            // changes tagged with this command's key are handled.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;
            var viewReportParameterViewModel = sender as ViewReportParameterViewModel;
            if (viewReportParameterViewModel == null)
                return;
            // The unboxing cast throws if Value is null or holds an incompatible type.
            ParameterValue.SetEnumValue(viewReportParameterViewModel.Parameters, CommandEnum, (CompanyType) propertyChangedEventArgs.Value);
        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.CompanyType; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new CompanyTypeCommand { Args = args };
            // Hooks this factory's handler rather than the new command's; the handler reads
            // everything from sender, so either instance gives the same result. args must be
            // non-null here, and each call adds one more subscription that this class never
            // removes.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }


    }
}
