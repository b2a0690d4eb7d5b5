/*
 * Keeps the aged payables filter in sync between a report view model and its parameter list.
 * Execute copies the stored value from Args.Parameters into Args.AgedPayablesFilter. The handler
 * that MakeCommand hooks to the view model's PropertyChangedHandler event writes changed values
 * back, and it acts only on events whose Type equals CommandEnum.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using Args;
    using Interfaces;
    using Helpers;
    using Models.Report;
    using Service.Contracts.BackOffice;

    /// <summary>
    /// AgedPayablesFilterCommand
    /// </summary>
    public class AgedPayablesFilterCommand : ICommand, ICommandFactory
    {
        #region ICommand

        /// <summary>
        /// Execute Command
        /// </summary>
        public void Execute()
        {
            // Args has a public setter, so an instance can exist without a view model; Execute
            // then does nothing.
            if(Args == null)
            {
                return;
            }

            var value = ParameterValue.GetEnum<AgedPayablesFilter>(Args.Parameters, CommandEnum);
            Args.AgedPayablesFilter = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command Enum
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.AgedPayablesFilter;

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
            var command = new AgedPayablesFilterCommand { Args = args };
            // The handler added here belongs to this factory instance, not the new command. args
            // must be non-null, and each call adds another subscription.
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

            // Reads the view model from sender, so the factory needs no Args of its own.
            var vm = sender as ViewReportParameterViewModel;
            if(vm == null)
            {
                return;
            }

            // Unboxes Value as AgedPayablesFilter; a null or other-typed value throws instead of
            // being stored.
            vm.Parameters.SetEnumValue(CommandEnum, (AgedPayablesFilter)propertyChangedEventArgs.Value);
        }
        #endregion
    }
}
