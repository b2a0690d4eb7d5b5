/*
 * Keeps the account type choice in sync between a report view model and its parameter list.
 * Execute copies the first text value stored for CommandEnum into Args.AccountTypeName. When a
 * matching change event arrives, the handler hooked up by MakeCommand sets the available options
 * from the supplied user-defined values. It then re-reads the account type name.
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
    /// PickAccountTypeCommand
    /// </summary>
    public class PickAccountTypeCommand : ICommand, ICommandFactory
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
            Args.AccountTypeName = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command Enum
        /// </summary>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.PickAccountType;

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
            var command = new PickAccountTypeCommand {Args = args};
            // The subscribed handler belongs to this factory instance. It reads the view model
            // from sender, so the factory's own Args is never used there.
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

            // Value is passed through an as-cast, so anything other than an ICollection of
            // UserDefinedValuesDataModel arrives as null. The account type sort text and the
            // CodeValue selector are passed along with it.
            ParameterValue.SetGuidAvailableOptions(
                propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>,
                vm.Parameters,
                CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.SortAccountTypeName),
                o => o.CodeValue);

            // Must follow the options update so AccountTypeName matches the parameters Execute
            // would read.
            vm.AccountTypeName = ParameterValue.GetFirstTextValue(vm.Parameters, CommandEnum);            
        }

        #endregion
    }
}
