/*
 * Copies the comparative end date parameter into the view model's ComparativeEndDate when Execute
 * runs. MakeCommand binds a new command to a view model and subscribes a handler that makes no
 * change to the parameters, so data moves here only from Parameters to the property.
 */
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class ComparativeEndDateCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }

            // Checked first because GetDateTime falls back to DateTime.Now. Without this guard a
            // missing parameter would overwrite ComparativeEndDate with the current time.
            if (Args.Parameters.FirstOrDefault(t => t.ParameterType == CommandEnum) == null)
            {
                return;
            }

            var value = ParameterValue.GetDateTime(Args.Parameters, CommandEnum);

            Args.ComparativeEndDate = value;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.Type != CommandEnum)
            {
                return;
            }
        }

        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.ComparativeEndDate;

        public ViewReportParameterViewModel Args { get; set; }

        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new ComparativeEndDateCommand
            {
                Args = args
            };

            // args must be non-null or this throws NullReferenceException, and repeated calls on
            // one model stack further subscriptions.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;

            return command;
        }
    }
}
