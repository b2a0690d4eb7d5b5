/*
 * Mirrors the driver-date-filter report parameter between the parameter list and a view model.
 * Execute reads the enum stored under CommandEnum in Args.Parameters into Args.DriverDateFilter,
 * and the handler subscribed in MakeCommand writes each matching change back into the sender's
 * Parameters.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class DriverDateFilterCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			// A command with no bound view model does nothing instead of failing.
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<DriverDateFilter>(Args.Parameters, CommandEnum);
			Args.DriverDateFilter = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			// The view model is taken from the sender, and a sender of any other type is ignored.
			var args = sender as ViewReportParameterViewModel;

			if (args == null)
				return;

			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(DriverDateFilter)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.DriverDateFilter; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			var retVal = new DriverDateFilterCommand() { Args = args };
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
