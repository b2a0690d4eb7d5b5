/*
 * Keeps the graph time-scale report parameter and a view model in step. Execute copies the enum
 * stored under CommandEnum in Args.Parameters into Args.GraphTimeScaleFilter, and the handler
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
	public class GraphTimeScaleFilterCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			// Until MakeCommand has set Args, Execute returns without effect.
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<GraphTimeScaleFilter>(Args.Parameters, CommandEnum);
			Args.GraphTimeScaleFilter = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Notifications meant for other control types are ignored.
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			var args = sender as ViewReportParameterViewModel;

			if (args == null)
				return;

			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(GraphTimeScaleFilter)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.GraphTimeScaleFilter; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			// The new command is bound to args. A null args throws on the next line.
			var retVal = new GraphTimeScaleFilterCommand() { Args = args };
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
