/*
 * Connects the GlPostPurchasesTo report parameter with a view model both ways. Execute copies the
 * enum stored under CommandEnum in Args.Parameters into Args.GlPostPurchasesTo, and the handler
 * subscribed by MakeCommand saves a changed value back into the sender's Parameters.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class GeneralLedgerPostPurchasesToCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<GlPostPurchasesTo>(Args.Parameters, CommandEnum);
			Args.GlPostPurchasesTo = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			// The target list comes from the sender, so the handler does not depend on any
			// command's Args.
			var args = sender as ViewReportParameterViewModel;

			if (args == null)
				return;

			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(GlPostPurchasesTo)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.GlPostPurchasesTo; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			var retVal = new GeneralLedgerPostPurchasesToCommand() { Args = args };
			// A null args throws here, because the subscription goes through retVal.Args.
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
