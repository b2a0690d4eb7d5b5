/*
 * Keeps the customer industry choice in sync between a report view model and its parameter list.
 * Execute copies the first text value for CommandEnum into Args.CustomerIndustryName. MakeCommand
 * hooks the factory's handler to the view model. On a matching change event, the handler sets the
 * available options from the supplied user-defined values and then refreshes the industry name
 * from them.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using System.Collections.Generic;
    using Args;
    using Classes;
    using Interfaces;
    using Models.Report;
    using Helpers;
    using Models.Shared;
    using Service.Contracts.BackOffice;
    /// <summary>
    /// PickCustomerIndustry Command
    /// </summary>
    public class PickCustomerIndustryCommand : ICommand, ICommandFactory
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
            Args.CustomerIndustryName = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command Enum
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.PickCustomerIndustry;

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
            var command = new PickCustomerIndustryCommand {Args = args};
            // A null args throws here; a second call with the same view model attaches the handler
            // a second time.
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

            // Options must be set first, because the name read below comes from the parameters
            // this call updates. A Value of another type reaches it as null.
            ParameterValue.SetGuidAvailableOptions(
                propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>,
                vm.Parameters,
                CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.CustomerIndustryName),
                o => o.CodeValue);

            // Keeps CustomerIndustryName equal to what Execute would read from the same
            // parameters.
            vm.CustomerIndustryName = ParameterValue.GetFirstTextValue(vm.Parameters, CommandEnum);            
        }

        #endregion
    }
}
