/*
 * Keeps the commodity sort order in sync between a report view model and its parameter list.
 * Execute reads the CommoditySort value stored for CommandEnum into Args.CommoditySortFilter. The
 * handler MakeCommand attaches to the view model's PropertyChangedHandler event stores changed
 * sort values back and ignores events for other parameter types.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using Args;
    using Interfaces;
    using Helpers;
    using Models.Report;
    using Service.Contracts.BackOffice;

    /// <summary>
    /// CommoditySortCommand
    /// </summary>
    public class CommoditySortCommand : ICommand, ICommandFactory
    {
        #region ICommand

        /// <summary>
        /// Execute Command
        /// </summary>
        public void Execute()
        {
            // Leaves everything untouched when no view model is attached.
            if(Args == null)
            {
                return;
            }

            var value = ParameterValue.GetEnum<CommoditySort>(Args.Parameters, CommandEnum);
            Args.CommoditySortFilter = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command Enum
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.CommoditySort;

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
            var command = new CommoditySortCommand { Args = args };
            // The handler is this factory's method. A null args throws here, and calling
            // MakeCommand twice on one view model registers the handler twice.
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

            var vm = sender as ViewReportParameterViewModel;
            if(vm == null)
            {
                return;
            }

            // Unboxing requires Value to be a boxed CommoditySort; null or any other type throws.
            vm.Parameters.SetEnumValue(CommandEnum, (CommoditySort)propertyChangedEventArgs.Value);
        }
        #endregion
    }
}
