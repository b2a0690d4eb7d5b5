/*
 * Syncs the truck date filter between the parameter list and the view model's TruckDateFilter
 * property. MakeCommand binds a new command to a view model and subscribes this instance's handler
 * to its change event. Execute reads the enum from Parameters into TruckDateFilter. The handler
 * writes an incoming value back into Parameters when the event's type matches.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class TruckDateFilterCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }

            var value = ParameterValue.GetEnum<TruckDateFilter>(Args.Parameters, CommandEnum);

            Args.TruckDateFilter = value;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
            {
                return;
            }
            var preForm = sender as ViewReportParameterViewModel;
            if (preForm == null)
            {
                return;
            }
            // The cast throws if Value is null or is not a TruckDateFilter.
            ParameterValue.SetEnumValue(preForm.Parameters, CommandEnum, (TruckDateFilter)propertyChangedEventArgs.Value);
        }

        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.TruckDateFilter;

        public ViewReportParameterViewModel Args { get; set; }

        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new TruckDateFilterCommand
            {
                Args = args
            };
            // The handler belongs to the factory instance, not the new command; it takes the view
            // model from sender, so it needs no Args.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }
    }
}
