/*
 * Turns a supplied list of container statuses into selectable options in the report parameters and
 * mirrors the resulting text into the view model's ContainerStatuses. The handler reacts only to
 * changes tagged ContainerStatusList. It rebuilds the options from the ContainerStatusDataModel
 * collection and then immediately re-reads the first text value so that ContainerStatuses follows
 * the new list. Execute repeats that read whenever it is called. MakeCommand binds a new command
 * to a view model and hooks the handler to the view model's change delegate.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class ContainerStatusListCommand: ICommand, ICommandFactory
    {
        public void Execute()
        {
            // An unbound command returns without touching anything.
            if (Args == null)
                return;
            Args.ContainerStatuses = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Because all handlers on the delegate are invoked for every change, this filter keeps
            // other parameter types out.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;
            var viewReportParameterViewModel = sender as ViewReportParameterViewModel;
            if (viewReportParameterViewModel == null)
                return;
            // A Value of the wrong type becomes null through 'as' and is passed on as null rather
            // than causing an exception here. Each option is labelled from its Display property,
            // and the header text comes from the ContainerStatusList binding.
            ParameterValue.SetEnumAvailableOptions((propertyChangedEventArgs.Value as ICollection<ContainerStatusDataModel>),
                                                   viewReportParameterViewModel.Parameters, CommandEnum,
                                                   Helper.GetTextOptionsText(TextBindingName.ContainerStatusList),
                                                   o => o.Display);
            // This runs after the options are replaced, so ContainerStatuses reflects the updated
            // parameter.
            viewReportParameterViewModel.ContainerStatuses = ParameterValue.GetFirstTextValue(viewReportParameterViewModel.Parameters, CommandEnum);
        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.ContainerStatusList; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new ContainerStatusListCommand { Args = args };
            // The factory's handler is the one subscribed, and it only uses sender. args must be
            // non-null, and every call adds another subscription that this class never removes.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }


    }
}
