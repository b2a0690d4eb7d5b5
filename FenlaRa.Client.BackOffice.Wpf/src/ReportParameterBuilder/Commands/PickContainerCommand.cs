/*
 * Binds the container choice of a report to its parameter model. Changes tagged PickContainer
 * replace the container options, keyed by Description and labelled with the tag text, and then put
 * the first text value into Containers. Execute copies that value again when the command runs.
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
    public class PickContainerCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }


            // Save our selection in the model
            Args.Containers = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }


        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;

            // The event is handled on whichever model raised it, not on Args, so one handler
            // serves every model it was attached to.
            var parameterSetter = sender as ViewReportParameterViewModel;
            if (parameterSetter == null)
                return;

            ParameterValue.SetGuidAvailableOptions<UserDefinedValuesDataModel>(propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>,
                parameterSetter.Parameters,
                CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.TagText),i=>i.Description);

            // Containers follows the options just set, not the ones in place before the event.
            parameterSetter.Containers = ParameterValue.GetFirstTextValue(parameterSetter.Parameters, CommandEnum);
        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickContainer; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var result = new PickContainerCommand() { Args = args };
            // Throws if args is null, since the subscription dereferences it before the command is
            // returned.
            result.Args.PropertyChangedHandler+= PropertyChangedHandler; 
            return result;
        }
    }
}
