/*
 * Binds the void-type report parameter to its view model. A new command is created around the view
 * model, and a handler is attached to its PropertyChangedHandler. For a PickVoidType change, the
 * handler fills Parameters with enum options from a collection of VoidTypeDataModel, then sets
 * VoidTypes to the first text value. Execute only re-reads that first text value from Parameters.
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
    public class PickVoidTypeCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            // A command without a view model, including a bare factory instance, does nothing.
            if (Args == null)
                return;

            Args.VoidTypes = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }
        void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Changes for other parameter types are skipped.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;

            var reportParameterViewModel = sender as ViewReportParameterViewModel;
            if (reportParameterViewModel == null)
                return;

            // Unlike the Guid-based pickers, this uses the enum option helper, with each item's
            // Display as the selector. A Value of another type arrives as null.
            ParameterValue.SetEnumAvailableOptions(propertyChangedEventArgs.Value as ICollection<VoidTypeDataModel>, reportParameterViewModel.Parameters, CommandEnum, Classes.Helper.GetTextOptionsText(TextBindingName.PickTruckTypeLimitation)
                , o => o.Display);

            // This follows the option update, so VoidTypes is read from the refreshed Parameters.
            reportParameterViewModel.VoidTypes = ParameterValue.GetFirstTextValue(reportParameterViewModel.Parameters, CommandEnum);
        }
        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickVoidType; }
        }
        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var pickVoidTypeCommand = new PickVoidTypeCommand()
            {
                Args =  args
            };
            // The handler attached is the factory's own, not the new command's. args must be
            // non-null, or this line throws.
            pickVoidTypeCommand.Args.PropertyChangedHandler += PropertyChangedHandler;
            return pickVoidTypeCommand;
        }
    }
}
