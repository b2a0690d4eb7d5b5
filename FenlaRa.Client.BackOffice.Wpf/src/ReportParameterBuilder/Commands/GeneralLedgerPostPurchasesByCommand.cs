/*
 * Connects the GlPostPurchasesBy report parameter with a view model in both directions. Execute
 * copies the enum stored under CommandEnum in Args.Parameters into Args.GlPostPurchasesBy, and the
 * handler subscribed by MakeCommand saves a changed value back into the sender's Parameters.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class GeneralLedgerPostPurchasesByCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			// Without a bound view model there is nothing to fill, so the call returns.
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<GlPostPurchasesBy>(Args.Parameters, CommandEnum);
			Args.GlPostPurchasesBy = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			var args = sender as ViewReportParameterViewModel;

			if (args == null)
				return;

			// Casts the event value to GlPostPurchasesBy and stores it under this command's
			// control type.
			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(GlPostPurchasesBy)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.GlPostPurchasesBy; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			var retVal = new GeneralLedgerPostPurchasesByCommand() { Args = args };
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
