/*
 * Binds the yard-location report parameter to its view model. MakeCommand wraps the view model in
 * a new command and hooks a handler onto its PropertyChangedHandler. When a PickYardLocation
 * change arrives, the handler rebuilds the Guid options in Parameters from the supplied values and
 * then sets YardLocations to the first text value. Execute re-reads only that first text value.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.SqLite;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class PickYardLocationCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            // A command with no view model attached returns without effect.
            if (Args == null)
                return;

            Args.YardLocations = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }
        void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Events for any other parameter type are left to their own handlers.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;

            var reportParameterViewModel = sender as ViewReportParameterViewModel;
            if (reportParameterViewModel == null)
                return;

            // The as-cast yields null for a Value that is not a collection of
            // UserDefinedValuesDataModel. Each option's text comes from Description.
            ParameterValue.SetGuidAvailableOptions(propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>, reportParameterViewModel.Parameters, CommandEnum, Classes.Helper.GetTextOptionsText(TextBindingName.PickInventoryGroupLimitation)
                , o => o.Description);

            // This must follow the option update, or YardLocations would reflect the previous
            // Parameters.
            reportParameterViewModel.YardLocations = ParameterValue.GetFirstTextValue(reportParameterViewModel.Parameters, CommandEnum);
        }
        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickYardLocation; }
        }
        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var pickYardLocationCommand = new PickYardLocationCommand()
                                       {
                                           Args =  args
                                       };
            // The factory's handler, not the new command's, is subscribed. A null args throws a
            // NullReferenceException at this line.
            pickYardLocationCommand.Args.PropertyChangedHandler += PropertyChangedHandler;
            return pickYardLocationCommand;
        }
    }
}
