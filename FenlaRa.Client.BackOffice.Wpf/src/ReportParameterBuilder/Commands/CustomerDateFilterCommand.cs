/*
 * Keeps the customer list date filter in sync between a report view model and its parameter list.
 * Execute copies the CustomerListDateFilter value stored for CommandEnum into
 * Args.CustomerDateFilter. The handler MakeCommand subscribes to the view model's event writes
 * changed values back. The class has no access modifier, so it is internal to its assembly.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using Args;
    using Interfaces;
    using Helpers;
    using Models.Report;
    using Service.Contracts.BackOffice;

    /// <summary>
    /// CustomerDateFilterCommand
    /// </summary>
    class CustomerDateFilterCommand : ICommand, ICommandFactory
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

            var value = ParameterValue.GetEnum<CustomerListDateFilter>(Args.Parameters, CommandEnum);
            Args.CustomerDateFilter = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command Enum
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.CustomerListDateFilter;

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
            var command = new CustomerDateFilterCommand { Args = args };
            // Subscribes the factory's own handler; args must be non-null, and each call adds one
            // more subscription.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }

        #endregion

        #region Private Methods

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Events for other parameter types carry other values, so skipping them avoids casting
            // those to CustomerListDateFilter.
            if(propertyChangedEventArgs.Type != CommandEnum)
            {
                return;
            }

            var vm = sender as ViewReportParameterViewModel;
            if(vm == null)
            {
                return;
            }

            // A null or non-CustomerListDateFilter Value throws on unboxing.
            vm.Parameters.SetEnumValue(CommandEnum, (CustomerListDateFilter)propertyChangedEventArgs.Value);
        }
        #endregion
    }
}
