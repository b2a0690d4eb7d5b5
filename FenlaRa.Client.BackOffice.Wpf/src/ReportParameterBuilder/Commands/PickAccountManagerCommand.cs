namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using System;
    using System.Collections.Generic;

    using Args;
    using Classes;
    using Helpers;
    using Interfaces;

    using Models;
    using Models.Report;
    using Models.Shared;

    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary> 
    /// Class PickAccountManagerCommand.
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    /// </summary>
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    public class PickAccountManagerCommand : ICommand, ICommandFactory
    {
        /// <summary>
        /// Gets the command enum.
        /// </summary>
        /// <value>The command enum.</value>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.PickAccountManager;

        /// <summary>
        /// Gets or sets the arguments.
        /// </summary>
        /// <value>The arguments.</value>
        public ViewReportParameterViewModel Args { get; set; }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            // No view model attached means nothing to fill.
            if (this.Args == null)
                return;

            // Only the first stored account manager text is shown.
            this.Args.AccountManagerName = ParameterValue.GetFirstTextValue(this.Args.Parameters, this.CommandEnum);
        }

        /// <summary>
        /// Makes the command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ICommand.</returns>
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var retval = new PickAccountManagerCommand
            {
                Args = args
            };
            // The handler on the view model is this factory's method and is never unsubscribed
            // here.
            retval.Args.PropertyChangedHandler += this.PropertyChangedHandler;
            return retval;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // All commands share the view model's change event, so each filters on its own control
            // type.
            if (propertyChangedEventArgs.Type != this.CommandEnum) return;
            var args = sender as ViewReportParameterViewModel;
            if (args == null) return;

            // Options are keyed by Guid; the stored text comes from each item's CodeValue, and a
            // Value that is not a UserDefinedValuesDataModel collection is passed on as null.
            ParameterValue.SetGuidAvailableOptions(
                    propertyChangedEventArgs.Value as ICollection<UserDefinedValuesDataModel>,
                    args.Parameters,
                    this.CommandEnum,
                    //This is the text that appears in the drop-down.
                    Helper.GetTextOptionsText(TextBindingName.AccountManagerText),
                    o =>
                    {
                        //This is the value field, which determines what the text value will be when we save the report parameters, and what will show
                        //with the report is rendered (for those reports that REQUIRE an commodity, which right now doesn't appear to be any, but we
                        //might want to refactor them later).
                        return o.CodeValue;
                    }
                );
            //Now capture the text data.
            args.AccountManagerName = ParameterValue.GetFirstTextValue(args.Parameters, this.CommandEnum);
        }
    }
}
