/*
 * Keeps the work-order status list parameter and the view model's WorkOrderStatuses text in step.
 * When a change event for this parameter type carries a collection of statuses, the handler
 * rebuilds the parameter's options with an "All" label and each status's Display text. It then
 * rereads WorkOrderStatuses from the first text value. Execute only copies that first text value.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class WorkOrderStatusFilterCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }

            Args.WorkOrderStatuses = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
            {
                return;
            }
            var reportParameterViewModel = sender as ViewReportParameterViewModel;
            if (reportParameterViewModel == null)
            {
                return;
            }

            // A Value that is not a collection of WorkOrderStatusDataModel becomes null here and
            // is still passed on.
            var valueList = propertyChangedEventArgs.Value as ICollection<WorkOrderStatusDataModel>;
            var allDisplayText = Helper.GetTextOptionsText(TextBindingName.All);

            ParameterValue.SetEnumAvailableOptions(valueList, reportParameterViewModel.Parameters, CommandEnum, allDisplayText, o => o.Display);

            reportParameterViewModel.WorkOrderStatuses = ParameterValue.GetFirstTextValue(reportParameterViewModel.Parameters, CommandEnum);
        }

        /// <summary>
        /// WorkOrderStatusListCommand uses the same type, so if both commands subscribe to one view
        /// model, both handlers run for each event.
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.WorkOrderStatusList;

        public ViewReportParameterViewModel Args { get; set; }

        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new WorkOrderStatusFilterCommand
            {
                Args = args
            };
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }
    }
}
