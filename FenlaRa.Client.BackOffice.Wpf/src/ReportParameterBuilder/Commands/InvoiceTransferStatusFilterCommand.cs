/*
 * Keeps the invoice-transfer-status report parameter and a view model in step in both directions.
 * Execute copies the enum stored under CommandEnum in Args.Parameters into
 * Args.InvoiceTransferStatusFilter, and the handler subscribed by MakeCommand writes a changed
 * value back into the sender's Parameters.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class InvoiceTransferStatusFilterCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			// An unbound command returns without touching anything.
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<InvoiceTransferStatusFilter>(Args.Parameters, CommandEnum);
			Args.InvoiceTransferStatusFilter = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			// The parameter list to update is taken from the sender, and any other sender type is
			// ignored.
			var args = sender as ViewReportParameterViewModel;

			if (args == null)
				return;

			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(InvoiceTransferStatusFilter)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.InvoiceTransferStatusFilter; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			var retVal = new InvoiceTransferStatusFilterCommand() { Args = args };
			// Each call adds a subscription to the args event, and a null args throws here.
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
