/*
 * Moves free text between a report view model and its parameter list. Execute copies the text
 * stored for CommandEnum into Args.Text, but only when some parameter has that type; otherwise
 * Text is left as it was. The handler MakeCommand attaches to the view model calls SetText on the
 * parameter list whenever a Text-type change event arrives. It passes only the parameter type, not
 * the event's Value.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using System.Linq;
    using Args;
    using Classes;
    using Helpers;
    using Interfaces;
    using Models.Report;
    using Service.Contracts.BackOffice;
    /// <summary>
    /// TextCommand
    /// </summary>
    public class TextCommand : ICommand, ICommandFactory
    {
        #region ICommand

        /// <summary>
        /// Execute Command
        /// </summary>
        public void Execute()
        {
            if(Args == null)
            {
                return;
            }

            // only get text box values if used
            if(Args.Parameters.FirstOrDefault(t => t.ParameterType == CommandEnum) == null)
            {
                return;
            }

            // Reached only after the guard has found a Text-type parameter, so GetText always has
            // one to read.
            var dateValue = ParameterValue.GetText(Args.Parameters, CommandEnum);
            Args.Text = dateValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command Enum
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.Text;

        /// <summary>
        /// Args
        /// </summary>
        public ViewReportParameterViewModel Args { get; set; }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Make Command
        /// </summary>
        /// <param name="args">Args</param>
        /// <returns>ICommand</returns>
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new TextCommand {Args = args};
            // Subscribes the factory's handler; args must be non-null, and each call adds one
            // subscription.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }

        #endregion

        #region Private Methods

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if(propertyChangedEventArgs.Type != CommandEnum)
            {
                return;
            }

            // Any sender other than the view model type ends the handler before SetText.
            var vm = sender as ViewReportParameterViewModel;
            if(vm == null)
            {
                return;
            }

            vm.Parameters.SetText(CommandEnum);            
        }

        #endregion
    }
}
