/*
 * Keeps the inventory-activity report parameter and a view model in step both ways. Execute copies
 * the InventoryActivityReportFilter enum stored under CommandEnum in Args.Parameters into
 * Args.InventoryActivityFilter, and the handler subscribed by MakeCommand writes a changed value
 * back into the sender's Parameters.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class InventoryActivityFilterCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			// With no view model bound, there is nothing to fill.
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<InventoryActivityReportFilter>(Args.Parameters, CommandEnum);
			Args.InventoryActivityFilter = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Only changes to this command's control type are handled.
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			var args = sender as ViewReportParameterViewModel;

			if (args == null)
				return;

			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(InventoryActivityReportFilter)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.InventoryActivityFilter; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			var retVal = new InventoryActivityFilterCommand() { Args = args };
			// A null args throws here. The handler added is this factory's method, and it uses the
			// sender rather than Args.
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}
	}
}
