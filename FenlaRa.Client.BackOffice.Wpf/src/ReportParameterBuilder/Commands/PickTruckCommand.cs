/*
 * Drives the PickTruck report parameter of a ViewReportParameterViewModel. MakeCommand creates a
 * command for one view model and subscribes to that view model's PropertyChangedHandler. On a
 * matching event the Value is read as UserDefinedValuesDataModel items and loaded as Guid-keyed
 * options labelled by Description. The first text value for this type is then written to Trucks.
 * Execute performs only this final write, using Args.
 */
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
    public class PickTruckCommand : ICommand, ICommandFactory 
    { 
        public void Execute()
        {
            // A command without Args, such as one built directly, returns without touching any
            // view model.
            if (Args == null)
                return;

            Args.Trucks = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }
        
        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only PickTruck events are handled; the check comes first because other commands'
            // events arrive here too.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;

            var viewReportParameterViewModel = sender as ViewReportParameterViewModel;

            // A null result from the as cast means the sender is not a report parameter view
            // model, so nothing can be updated.
            if (viewReportParameterViewModel == null)
                return;

            // Set the available options
            ParameterValue.SetGuidAvailableOptions(propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>, viewReportParameterViewModel.Parameters, CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.TransactionType), game => game.Description);

            // Set the selected value
            viewReportParameterViewModel.Trucks = ParameterValue.GetFirstTextValue(viewReportParameterViewModel.Parameters, CommandEnum);
        }

        public ReportParameterControlTypes CommandEnum { get{ return ReportParameterControlTypes.PickTruck; } }
        public ViewReportParameterViewModel Args { get; set; }

        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new PickTruckCommand { Args = args };
            // The handler reads sender rather than this command's Args, so any instance's handler
            // updates the view model that raised the event.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }
    }
}
