/*
 * Links the general-ledger checks report parameter to a view model. Execute copies the GlChecks
 * enum found under CommandEnum in Args.Parameters into Args.GlChecks, and the handler registered
 * by MakeCommand writes a changed value back into the sender's Parameters.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class GeneralLedgerChecksCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<GlChecks>(Args.Parameters, CommandEnum);
			Args.GlChecks = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Events for other control types are skipped here.
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			var args = sender as ViewReportParameterViewModel;

			if (args == null)
				return;

			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(GlChecks)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.GlChecks; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			// Each call adds one more subscription to the args event. The handler added is this
			// factory's own method, and a null args throws.
			var retVal = new GeneralLedgerChecksCommand() { Args = args };
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
