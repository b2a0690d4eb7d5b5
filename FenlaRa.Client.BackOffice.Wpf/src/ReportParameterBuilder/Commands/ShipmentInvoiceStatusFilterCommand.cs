/*
 * Keeps the shipment-invoice status filter parameter in step with its view model. A change event
 * of this type stores the enum value in Parameters. Execute later reads it from Parameters into
 * ShipmentInvoiceStatusFilter, and only Execute updates that property.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class ShipmentInvoiceStatusFilterCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            // A command with no view model returns without effect.
            if (Args == null)
                return;

            var value = ParameterValue.GetEnum<ShipmentInvoiceStatusFilter>(Args.Parameters, CommandEnum);
            Args.ShipmentInvoiceStatusFilter = value;
        }
        void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Events for other parameter types are ignored.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;

            var reportParameterViewModel = sender as ViewReportParameterViewModel;
            if (reportParameterViewModel == null)
                return;

            // Unboxing Value throws NullReferenceException when Value is null and
            // InvalidCastException when it holds an unrelated boxed type.
            ParameterValue.SetEnumValue(reportParameterViewModel.Parameters, CommandEnum, (ShipmentInvoiceStatusFilter)propertyChangedEventArgs.Value);
        }
        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.ShipmentInvoiceStatusFilter; }
        }
        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var invoiceTransferStatusCommand = new ShipmentInvoiceStatusFilterCommand()
            {
                Args =  args
            };
            // The handler comes from the factory instance. args must not be null, because it is
            // dereferenced here.
            invoiceTransferStatusCommand.Args.PropertyChangedHandler += PropertyChangedHandler;
            return invoiceTransferStatusCommand;
        }
    }
}
