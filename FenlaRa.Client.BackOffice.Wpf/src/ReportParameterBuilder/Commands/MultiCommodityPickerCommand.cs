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
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// Class MultiCommodityPickerCommand.
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    /// </summary>
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    public class MultiCommodityPickerCommand : ICommand, ICommandFactory
    {
        /// <summary>
        /// Gets the command enum.
        /// </summary>
        /// <value>The command enum.</value>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.MultiCommodityPicker;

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
            // Execute may run before any view model is attached, so a missing Args leaves the
            // command as a no-op rather than throwing.
            if (this.Args == null)
                return;

            // Only the first stored text value is shown, so a multi-commodity selection surfaces
            // here as its first entry.
            this.Args.Commodity = ParameterValue.GetFirstTextValue(this.Args.Parameters, this.CommandEnum);
        }

        /// <summary>
        /// Makes the command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ICommand.</returns>
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            // Each call builds a fresh command bound to the given args; this factory instance
            // itself keeps no Args of its own.
            var retval = new MultiCommodityPickerCommand
            {
                Args = args
            };
            // The handler is this factory's method, not the new command's, so the factory stays
            // referenced by every view model it builds commands for; nothing here unsubscribes.
            retval.Args.PropertyChangedHandler += this.PropertyChangedHandler;
            return retval;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Every command on the same view model receives every change event, so each one
            // filters on its own control type.
            if (propertyChangedEventArgs.Type != this.CommandEnum) return;
            var args = sender as ViewReportParameterViewModel;
            if (args == null) return;

            // A Value that is not a commodity collection becomes null through the "as" cast and is
            // passed on as null; the dynamic lambda fails at run time if an item lacks
            // PrintDescription.
            ParameterValue.SetGuidAvailableOptions(
                    propertyChangedEventArgs.Value as ICollection<CommodityListDataViewModel>,
                    args.Parameters,
                    this.CommandEnum,
                    //This is the text that appears in the drop-down.
                    Helper.GetTextOptionsText(TextBindingName.MultiCommodityCommodity),
                    o =>
                    {
                        //This is the value field, which determines what the text value will be when we save the report parameters, and what will show
                        //with the report is rendered (for those reports that REQUIRE a commodity, which right now doesn't appear to be any, but we
                        //might want to refactor them later).
                        return o.PrintDescription;
                    }
                );
            //Now capture the text data.
            args.Commodity = ParameterValue.GetFirstTextValue(args.Parameters, this.CommandEnum);
        }
    }
}
