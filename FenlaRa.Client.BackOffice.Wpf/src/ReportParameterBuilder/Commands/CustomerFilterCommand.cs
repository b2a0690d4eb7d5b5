/*
 * Keeps the customer-filter report parameter and a view model in step both ways. Execute copies
 * the enum stored under CommandEnum in Args.Parameters into Args.CustomerFilter, and the handler
 * subscribed by MakeCommand writes a changed value back into the sender's Parameters.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class CustomerFilterCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<ParameterCustomerFilter>(Args.Parameters, CommandEnum);
			Args.CustomerFilter = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Notifications for other control types are ignored, so commands for several control
			// types can all listen to one view model's event.
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			var args = sender as ViewReportParameterViewModel;

			if (args == null)
				return;

			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(ParameterCustomerFilter)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.CustomerFilter; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			var retVal = new CustomerFilterCommand() { Args = args };
			// A null args throws NullReferenceException here. The handler subscribed is this
			// factory's own method, and it reads the sender rather than any Args.
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
