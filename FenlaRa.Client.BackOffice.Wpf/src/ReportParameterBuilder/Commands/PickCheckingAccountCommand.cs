/*
 * Tracks the checking account picked for a report. Once MakeCommand has hooked the model's change
 * event, a PickCheckAccount change loads the incoming user-defined values as options keyed by
 * CodeValue and labelled with the account-name text. CheckAccountName then takes the first text
 * value, and Execute reads it again.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class PickCheckingAccountCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            // Args is settable, so a command built without a model just skips the update.
            if (Args == null)
            {
                return;
            }


            // Save our selection in the model
            Args.CheckAccountName = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }

   
        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;


            var parameterSetter = sender as ViewReportParameterViewModel;
            if (parameterSetter == null)
                return;

            // A Value that is not an ICollection of UserDefinedValuesDataModel becomes null
            // through the as cast before it reaches this call.
            ParameterValue.SetGuidAvailableOptions<UserDefinedValuesDataModel>(propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>,
                parameterSetter.Parameters,
                CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.AccountName),o=>o.CodeValue);

            parameterSetter.CheckAccountName = ParameterValue.GetFirstTextValue(parameterSetter.Parameters, CommandEnum);

        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickCheckAccount; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var result = new PickCheckingAccountCommand() { Args = args };
            // Every call adds one more subscription to the same model, so building several
            // commands for one model runs this handler once per command.
            result.Args.PropertyChangedHandler+= PropertyChangedHandler;
            return result;
        }
    }
}
