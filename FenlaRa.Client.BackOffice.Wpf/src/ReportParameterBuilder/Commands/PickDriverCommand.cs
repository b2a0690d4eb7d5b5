/*
 * Tracks the drivers picked for a report. A PickDriver change loads user-defined values as options
 * keyed by Description with the tag-text label, then stores the first text value in Drivers.
 * Execute copies the current value into Args.Drivers.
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
    public class PickDriverCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }

            // The local alias only shortens the next line; it refers to the same model as Args.
            var parameterSetter = Args;
            // Save our selection in the model
            parameterSetter.Drivers = ParameterValue.GetFirstTextValue(parameterSetter.Parameters, CommandEnum);
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;


            var parameterSetter = sender as ViewReportParameterViewModel;
            if (parameterSetter == null)
                return;

            // Description is the field taken from each driver value, with the tag text as the
            // label.
            ParameterValue.SetGuidAvailableOptions<UserDefinedValuesDataModel>(propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>,
                parameterSetter.Parameters,
                CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.TagText),o=>o.Description);

            // Read after the options are replaced, so Drivers follows the refreshed list.
            parameterSetter.Drivers = ParameterValue.GetFirstTextValue(parameterSetter.Parameters, CommandEnum);

        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickDriver; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {

            var result = new PickDriverCommand() { Args = args };
            // args must be non-null here, and each call adds one more subscription to its change
            // event.
            result.Args.PropertyChangedHandler+= PropertyChangedHandler; 
            return result;
        }


    }
}
