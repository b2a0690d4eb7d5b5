/*
 * Keeps the group-yard-parent report parameter and a view model in step both ways. Execute copies
 * the GroupYardParent enum stored under CommandEnum in Args.Parameters into
 * Args.GroupYardParentFilter, and the handler subscribed by MakeCommand writes changes back into
 * the sender's Parameters.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
	public class GroupYardParentFilterCommand : ICommand, ICommandFactory
	{
		public void Execute()
		{
			if (Args == null)
				return;

			var enumValue = ParameterValue.GetEnum<GroupYardParent>(Args.Parameters, CommandEnum);
			Args.GroupYardParentFilter = enumValue;
		}

		void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.Type != CommandEnum)
			{
				return;
			}
			var args = sender as ViewReportParameterViewModel;

			// Senders that are not a ViewReportParameterViewModel are ignored.
			if (args == null)
				return;

			ParameterValue.SetEnumValue(args.Parameters, CommandEnum,
				(GroupYardParent)propertyChangedEventArgs.Value);
		}

		public ReportParameterControlTypes CommandEnum
		{
			get { return ReportParameterControlTypes.GroupYardParent; }
		}
		public ViewReportParameterViewModel Args { get; set; }
		public ICommand MakeCommand(ViewReportParameterViewModel args)
		{
			var retVal = new GroupYardParentFilterCommand() { Args = args };
			// Repeated calls with the same view model subscribe the handler again, so one change
			// is written once for each call.
			retVal.Args.PropertyChangedHandler += PropertyChangedHandler;
			return retVal;
		}

	}
}
