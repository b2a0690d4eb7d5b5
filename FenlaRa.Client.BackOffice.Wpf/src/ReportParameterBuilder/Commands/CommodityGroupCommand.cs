/*
 * Keeps the commodity group choice in sync between a report view model and its parameter list.
 * Execute copies the first text value stored for CommandEnum into Args.CommodityGroupName. The
 * handler that MakeCommand hooks to the view model's event sets the available options from a
 * collection of user-defined values. It then refreshes the name from the updated parameters.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using System.Collections.Generic;
    using Args;
    using Classes;
    using Interfaces;
    using Models.Report;
    using Models.Shared;
    using Helpers;
    using Service.Contracts.BackOffice;
    /// <summary>
    /// CommodityGroupCommand
    /// </summary>
    public class CommodityGroupCommand : ICommand, ICommandFactory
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
            Args.CommodityGroupName = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command Enum
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.CommodityGroup;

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
            var command = new CommodityGroupCommand {Args = args};
            // Subscribes this factory instance's handler rather than the new command's. args must
            // be non-null, and repeated calls add repeated subscriptions.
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

            // The as-cast passes null when Value is not an ICollection of
            // UserDefinedValuesDataModel. CodeValue is the selector handed in for each option.
            ParameterValue.SetGuidAvailableOptions(
                propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>,
                vm.Parameters,
                CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.CommodityCodeName),
                o => o.CodeValue);

            // Runs after the options are set, so the name reflects the updated list and matches
            // what Execute would read.
            vm.CommodityGroupName = ParameterValue.GetFirstTextValue(vm.Parameters, CommandEnum);            
        }

        #endregion
    }
}
