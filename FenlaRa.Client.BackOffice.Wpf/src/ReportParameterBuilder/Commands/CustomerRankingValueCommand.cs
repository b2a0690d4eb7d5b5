/*
 * Keeps the customer ranking value in sync between a report view model and its parameter list. The
 * class is internal because it has no access modifier. Execute reads the
 * ParameterCustomerRankingValue stored for CommandEnum into Args.CustomerRankingValue. The handler
 * attached by MakeCommand stores values from matching change events back into the parameters.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using Args;
    using Interfaces;
    using Helpers;
    using Models.Report;
    using Service.Contracts.BackOffice;

    /// <summary>
    /// CustomerRankingValueCommand
    /// </summary>
    class CustomerRankingValueCommand : ICommand, ICommandFactory
    {
        #region ICommand

        /// <summary>
        /// Execute Command
        /// </summary>
        public void Execute()
        {
            // Args has a public setter, so it can be null on an instance that was not made by
            // MakeCommand.
            if(Args == null)
            {
                return;
            }

            var value = ParameterValue.GetEnum<ParameterCustomerRankingValue>(Args.Parameters, CommandEnum);
            Args.CustomerRankingValue = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command Enum
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.CustomerRankingValue;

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
            var command = new CustomerRankingValueCommand { Args = args };
            // Hooks the factory's handler to the view model; a null args throws on this line.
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

            // The as-cast turns a sender of any other type into null, which ends the handler
            // without changes.
            var vm = sender as ViewReportParameterViewModel;
            if(vm == null)
            {
                return;
            }

            vm.Parameters.SetEnumValue(CommandEnum, (ParameterCustomerRankingValue)propertyChangedEventArgs.Value);
        }
        #endregion
    }
}
