/*
 * Keeps the drawer selection of a report in the parameter model. On a PickDrawer change, the
 * incoming user-defined values become the options, keyed by CodeValue and labelled with the
 * drawer-name text, and DrawersName takes the first text value. Execute copies that value again
 * later.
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
    public class PickDrawerCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }


            // Save our selection in the model
            Args.DrawersName = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }

     
        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Events for other parameter kinds pass through untouched.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;


            var parameterSetter = sender as ViewReportParameterViewModel;
            // A sender that is not a ViewReportParameterViewModel leaves the options and
            // DrawersName unchanged.
            if (parameterSetter == null)
                return;

            ParameterValue.SetGuidAvailableOptions<UserDefinedValuesDataModel>(propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>,
                parameterSetter.Parameters,
                CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.DrawerName),o=>o.CodeValue);

            // Taken from the list just rebuilt, so DrawersName matches the options set above.
            parameterSetter.DrawersName = ParameterValue.GetFirstTextValue(parameterSetter.Parameters, CommandEnum);

        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickDrawer; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var result = new PickDrawerCommand() { Args = args };
            // The new command's Args is the event source, but the handler attached is this
            // factory's. It depends only on sender and CommandEnum, so either instance would give
            // the same result.
            result.Args.PropertyChangedHandler+= PropertyChangedHandler; 
            return result;
        }
    }
}
