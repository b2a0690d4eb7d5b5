/*
 * Syncs the date-filter report parameter with a view model in both directions. Execute reads the
 * enum stored under CommandEnum in Args.Parameters into Args.DateFilter, and the handler hooked up
 * in MakeCommand stores a changed value back into the sender's Parameters.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class DateFilterCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<ParameterDateFilter>(Args.Parameters, CommandEnum);
			Args.DateFilter = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Only notifications that carry this command's control type are handled, and all
			// others pass through untouched.
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			var args = sender as ViewReportParameterViewModel;

			if (args == null)
				return;

			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(ParameterDateFilter)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.DateFilter; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			var retVal = new DateFilterCommand() { Args = args };
			// Subscribes the factory's own handler, which uses the sender and not Args. A null
			// args throws here.
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
