/*
 * Keeps the work-order status list parameter and the view model's WorkOrderStatuses text in step,
 * and labels the combined option with the active-statuses text. MakeCommand binds a new command to
 * the view model and subscribes this instance's handler. The handler rebuilds the options from an
 * incoming status collection and rereads the text. Execute copies the first text value into
 * WorkOrderStatuses.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class WorkOrderStatusListCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }

            var parameter = Args.Parameters.FirstOrDefault(t => t.ParameterType == CommandEnum);
            // With no matching parameter or no options, WorkOrderStatuses is set to an empty
            // string rather than left at its previous value.
            if (parameter == null || parameter.AvailableOptions == null || !parameter.AvailableOptions.Any())
            {
                Args.WorkOrderStatuses = string.Empty;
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

            var valueList = propertyChangedEventArgs.Value as ICollection<WorkOrderStatusDataModel>;
            // The combined option uses the ActiveStatuses text, where WorkOrderStatusFilterCommand
            // uses All for the same parameter type.
            var allDisplayText = Helper.GetTextOptionsText(TextBindingName.ActiveStatuses);

            ParameterValue.SetEnumAvailableOptions(valueList, reportParameterViewModel.Parameters, CommandEnum, allDisplayText, o => o.Display);

            // Read after SetEnumAvailableOptions so the text reflects whatever that call left in
            // Parameters.
            reportParameterViewModel.WorkOrderStatuses = ParameterValue.GetFirstTextValue(reportParameterViewModel.Parameters, CommandEnum);
        }

        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.WorkOrderStatusList;

        public ViewReportParameterViewModel Args { get; set; }

        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new WorkOrderStatusListCommand
            {
                Args = args
            };
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }
    }
}
