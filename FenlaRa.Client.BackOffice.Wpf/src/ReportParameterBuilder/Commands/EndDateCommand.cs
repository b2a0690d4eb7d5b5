/*
 * Loads a report's end date from its parameter list into a view model. Execute finds the DateTime
 * stored under CommandEnum in Args.Parameters and assigns it to Args.EndDate. MakeCommand binds a
 * new command to the view model and subscribes to its change notifications.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class EndDateCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			if (Args == null)
				return;
			// If no parameter of this type exists, EndDate keeps its current value. A null
			// Parameters list makes FirstOrDefault throw.
			if (Args.Parameters.FirstOrDefault(t => t.ParameterType == CommandEnum) == null)
				return;
			var enumValue = ParameterValue.GetDateTime(Args.Parameters, CommandEnum);
			Args.EndDate = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.EndDate; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			var retVal = new EndDateCommand() { Args = args };
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
