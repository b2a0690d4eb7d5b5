/*
 * Copies the end date from a report view model's parameter list into its EndDate property when
 * that parameter is present. Execute skips the copy when no parameter has this CommandEnum type,
 * so EndDate keeps its previous value. MakeCommand also subscribes the factory's change handler to
 * the view model.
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
    /// EndDateNoFilterCommand
    /// </summary>
    public class EndDateNoFilterCommand : ICommand, ICommandFactory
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

            // only get dates if used
            if(Args.Parameters.FirstOrDefault(t => t.ParameterType == CommandEnum) == null)
            {
                return;
            }

            // Reached only when at least one parameter has this type. FirstOrDefault stops at the
            // first match, so the guard costs no more than finding it.
            var dateValue = ParameterValue.GetDateTime(Args.Parameters, CommandEnum);
            Args.EndDate = dateValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command Enum
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.EndDateNoFilter;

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
            var command = new EndDateNoFilterCommand {Args = args};
            // args must be non-null here, and each call adds another subscription of the factory's
            // handler.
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
        }

        #endregion
    }
}
