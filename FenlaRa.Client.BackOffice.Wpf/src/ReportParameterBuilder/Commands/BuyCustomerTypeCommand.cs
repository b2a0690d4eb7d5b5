/*
 * Maps the buy-customer-type report parameter onto the report parameter view model in both
 * directions. MakeCommand builds a command bound to a view model and subscribes a handler to that
 * model's PropertyChangedHandler event. Execute copies the stored parameter into
 * BuyCustomerTypeFilter. The handler writes changes for this control type back into the matching
 * parameter's EnumValue.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class BuyCustomerTypeCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }

            // With no BuyCustomerType parameter in the list this yields the enum's zero value,
            // which still overwrites the filter.
            var selectedEnum = ParameterValue.GetEnum<BuyCustomerType>(Args.Parameters, CommandEnum);

            Args.BuyCustomerTypeFilter = selectedEnum;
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

            // Value is unboxed as BuyCustomerType, so an event of this control type carrying an
            // unrelated value type throws InvalidCastException.
            ParameterValue.SetEnumValue(viewReportViewModel.Parameters, CommandEnum, (BuyCustomerType)propertyChangedEventArgs.Value);
        }

        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.BuyCustomerType;

        public ViewReportParameterViewModel Args { get; set; }

        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new BuyCustomerTypeCommand
            {
                Args = args
            };

            // args must be non-null or this throws NullReferenceException. The handler belongs to
            // the instance MakeCommand is called on and reads only the sender, so each call adds
            // another subscription to the same model.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;

            return command;
        }
    }
}
