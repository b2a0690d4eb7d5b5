/*
 * Syncs the truck order-by filter between the parameter list and the view model's
 * TruckOrderByFilter property. MakeCommand binds a new command to a view model and subscribes this
 * instance's handler to its change event. Execute copies the enum from Parameters into
 * TruckOrderByFilter. The handler stores an incoming value in Parameters only for events whose
 * type matches.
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
    public class TruckOrderByFilterCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }

            var value = ParameterValue.GetEnum<TruckOrderByFilter>(Args.Parameters, CommandEnum);

            Args.TruckOrderByFilter = value;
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
            // The cast throws if Value is null or is not a TruckOrderByFilter.
            ParameterValue.SetEnumValue(preForm.Parameters, CommandEnum, (TruckOrderByFilter)propertyChangedEventArgs.Value);
        }

        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.TruckOrderByFilter;

        public ViewReportParameterViewModel Args { get; set; }

        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new TruckOrderByFilterCommand
            {
                Args = args
            };
            // The factory's own handler is subscribed; it reads the view model from sender, so the
            // factory's empty Args does not matter.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }
    }
}
