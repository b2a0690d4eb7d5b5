/*
 * Maps the service history value report parameter onto the report parameter view model in both
 * directions. MakeCommand binds a command to a view model and subscribes a handler to that model's
 * PropertyChangedHandler event. Execute copies the stored parameter into ServiceHistoryValue. The
 * handler writes changes for this control type back into the matching parameter's EnumValue.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    internal class ServiceHistoryValueCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }

            // With no matching parameter this yields the zero value of
            // ParameterServiceHistoryValue, which still overwrites ServiceHistoryValue.
            var selectedEnum = ParameterValue.GetEnum<ParameterServiceHistoryValue>(Args.Parameters, CommandEnum);

            Args.ServiceHistoryValue = selectedEnum;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
            {
                return;
            }

            var viewReportViewModel = sender as ViewReportParameterViewModel;
            if (viewReportViewModel == null)
            {
                return;
            }

            // Value is unboxed as ParameterServiceHistoryValue, so an event of this control type
            // carrying an unrelated value type throws InvalidCastException.
            ParameterValue.SetEnumValue(viewReportViewModel.Parameters, CommandEnum, (ParameterServiceHistoryValue)propertyChangedEventArgs.Value);
        }

        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.ServiceHistoryValue;

        public ViewReportParameterViewModel Args { get; set; }

        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new ServiceHistoryValueCommand
            {
                Args = args
            };

            // args must be non-null or this throws NullReferenceException. The handler reads only
            // the sender, and each call adds another subscription to the same model.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;

            return command;
        }
    }
}
