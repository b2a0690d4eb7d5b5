/*
 * Holds the container types selected for a report in the parameter model. A PickContainerType
 * change refreshes the options from user-defined values keyed by Description and then writes the
 * first text value to ContainerTypes. Execute repeats that read from Args.Parameters.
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
    public class PickContainerTypeCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }


            // Save our selection in the model
            Args.ContainerTypes = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }


        /// <summary>
        /// Runs for each change event the model raises after MakeCommand. The options must be set
        /// before the selection is read, or ContainerTypes would keep a value from the old list.
        /// </summary>
        private void PropertyChangedHandler(object sender,PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;

     
            var parameterSetter = sender as ViewReportParameterViewModel;
            if (parameterSetter == null)
                return;

            ParameterValue.SetGuidAvailableOptions<UserDefinedValuesDataModel>(propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>,
                parameterSetter.Parameters,
                CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.TagText),i=>i.Description);

            parameterSetter.ContainerTypes = ParameterValue.GetFirstTextValue(parameterSetter.Parameters, CommandEnum);
        }

        /// <summary>
        /// Fixed key that ties this command to its parameter entries and filters incoming change
        /// events.
        /// </summary>
        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickContainerType; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        /// <summary>
        /// Each call builds a new command bound to args and adds another handler to its event.
        /// </summary>
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var result = new PickContainerTypeCommand() { Args = args };
            result.Args.PropertyChangedHandler+= PropertyChangedHandler; 
            return result;
        }
    }
}
