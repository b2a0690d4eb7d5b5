/*
 * Binds the user report parameter to its view model. MakeCommand stores the view model in a new
 * command and subscribes a handler to its PropertyChangedHandler. For a change of the PickUser
 * type, the handler replaces the options in Parameters from the supplied collection and then sets
 * UserName to the first text value. Execute repeats only that last read, from Parameters as they
 * stand.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.SqLite;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class PickUserCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            // A command without a view model, such as a bare factory instance, returns at once.
            if (Args == null)
                return;

            Args.UserName = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }
        void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only events for this parameter type are handled; all others pass through untouched.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;

            var reportParameterViewModel = sender as ViewReportParameterViewModel;
            if (reportParameterViewModel == null)
                return;

            // The selector picks each item's CodeValue. A Value of any other type reaches the
            // helper as null through the as-cast.
            ParameterValue.SetGuidAvailableOptions(propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>, reportParameterViewModel.Parameters, CommandEnum, Classes.Helper.GetTextOptionsText(TextBindingName.PickUserLimitation)
                , o => o.CodeValue);

            // This is read after the options are replaced, so UserName follows the new Parameters.
            reportParameterViewModel.UserName = ParameterValue.GetFirstTextValue(reportParameterViewModel.Parameters, CommandEnum);
        }
        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickUser; }
        }
        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var pickUserCommand = new PickUserCommand()
            {
                Args =  args
            };
            // This subscribes the handler of the factory instance rather than of the new command.
            // A null args throws here.
            pickUserCommand.Args.PropertyChangedHandler += PropertyChangedHandler;
            return pickUserCommand;
        }
    }
}
