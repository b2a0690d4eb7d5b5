/*
 * Keeps the scale-purchase filter parameter and its view model in step. A change event of this
 * type writes the enum value into Parameters, and Execute reads it back from Parameters into
 * ScalePurchaseFilter. The handler does not set the view model property itself, so that property
 * changes only when Execute runs.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class ScalePurchaseFilterCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            // A command with no view model, such as a bare factory instance, does nothing.
            if (Args == null)
                return;

            // The generic helper reads the stored value typed as ParameterScalePurchaseFilter.
            var value = ParameterValue.GetEnum<ParameterScalePurchaseFilter>(Args.Parameters, CommandEnum);
            Args.ScalePurchaseFilter = value;
        }
        void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;

            var reportParameterViewModel = sender as ViewReportParameterViewModel;
            if (reportParameterViewModel == null)
                return;

            // The explicit cast unboxes Value. It throws NullReferenceException when Value is null
            // and InvalidCastException when Value is boxed as an unrelated type.
            ParameterValue.SetEnumValue(reportParameterViewModel.Parameters, CommandEnum, (ParameterScalePurchaseFilter)propertyChangedEventArgs.Value);
        }
        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.ScalePurchaseFilter; }
        }
        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var scalePurchaseFilterCommand = new ScalePurchaseFilterCommand()
                                       {
                                           Args =  args
                                       };
            // The factory's handler is subscribed, not the new command's, and a null args throws
            // here.
            scalePurchaseFilterCommand.Args.PropertyChangedHandler += PropertyChangedHandler;
            return scalePurchaseFilterCommand;
        }
    }
}
