/*
 * Binds the truck-type report parameter to its view model. MakeCommand creates a command holding
 * the view model and subscribes a handler to the view model's PropertyChangedHandler. When a
 * change of this parameter type arrives, the handler loads the supplied options into the view
 * model's Parameters and then copies the first text value into TruckTypes. Execute performs only
 * that final copy, reading Parameters as they stand.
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
    public class PickTruckTypeCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            // Instances created with no view model, such as the ones used only as factories, do
            // nothing here.
            if (Args == null)
                return;

            Args.TruckTypes = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }
        void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Events carrying any other parameter type are ignored, so one view model can carry
            // handlers for many commands.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;

            var reportParameterViewModel = sender as ViewReportParameterViewModel;
            if (reportParameterViewModel == null)
                return;

            // If Value is not a collection of UserDefinedValuesDataModel, the as-cast passes null
            // to the helper. The selector supplies each item's Description.
            ParameterValue.SetGuidAvailableOptions(propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>, reportParameterViewModel.Parameters, CommandEnum, Classes.Helper.GetTextOptionsText(TextBindingName.PickTruckTypeLimitation)
                , o => o.Description);

            // This runs after the options are set, so TruckTypes reflects the updated Parameters.
            reportParameterViewModel.TruckTypes = ParameterValue.GetFirstTextValue(reportParameterViewModel.Parameters, CommandEnum);
        }
        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickTruckType; }
        }
        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var pickTruckTypeCommand = new PickTruckTypeCommand()
                                       {
                                           Args =  args
                                       };
            // The subscribed handler belongs to the instance MakeCommand is called on, not to the
            // new command. args must not be null, because this line dereferences it.
            pickTruckTypeCommand.Args.PropertyChangedHandler += PropertyChangedHandler;
            return pickTruckTypeCommand;
        }
    }
}
