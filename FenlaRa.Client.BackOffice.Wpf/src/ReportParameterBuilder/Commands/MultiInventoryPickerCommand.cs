namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Args;
    using Classes;
    using Helpers;
    using Interfaces;

    using Models;
    using Models.Report;
    using Models.Shared;

    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// Class MultiInventoryPickerCommand.
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    /// </summary>
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    public class MultiInventoryPickerCommand : ICommand, ICommandFactory
    {
        /// <summary>
        /// Gets the command enum.
        /// </summary>
        /// <value>The command enum.</value>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.MultiInventoryPicker;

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
            // Same guard as the other commands: no view model means nothing to fill.
            if (this.Args == null) return;

            // Only the first stored inventory text is shown even when several inventories are
            // picked.
            this.Args.Inventory = ParameterValue.GetFirstTextValue(this.Args.Parameters, CommandEnum);
        }

        /// <summary>
        /// Makes the command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ICommand.</returns>
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var retval = new MultiInventoryPickerCommand
            {
                Args = args
            };
            // The subscription holds this factory instance rather than the returned command, and
            // is never removed here.
            retval.Args.PropertyChangedHandler += this.PropertyChangedHandler;
            return retval;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // All commands share the view model's change event, so this returns early for any
            // other control type.
            if (propertyChangedEventArgs.Type != this.CommandEnum) return;
            var args = sender as ViewReportParameterViewModel;
            // Events raised by anything other than the view model are ignored.
            if (args == null) return;

            //Clear the inventory group options (right now that is the only consumer of the inventory data).
            //Just reset the value... we could try to maintain the state between inventory selection changes, but the end user would
            //probably NOT expect that; better to let them know that they've changed something and we've cleared (re-set) the
            //selected inventory group.
            ParameterValue.SetGuidAvailableOptions(
              propertyChangedEventArgs.Value as ICollection<InventoryListDataViewModel>,
              args.Parameters,
              this.CommandEnum,
              //This is the text that appears in the drop-down.
              Helper.GetTextOptionsText(TextBindingName.MultiInventoryInventory),
                o =>
                {
                    //This is the value field, which determines what the text value will be when we save the report parameters, and what will show
                    //with the report is rendered (for those reports that REQUIRE an inventory, which right now doesn't appear to be any, but we
                    //might want to refactor them later).
                    return o.PrintDescription;
                }
            );

            //This little murky lines clear out our inventory group values and reset the widget so it's defaulted to "All Inventory Groups".
            var invGroupOption = args.Parameters.FirstOrDefault(t => t.ParameterType == ReportParameterControlTypes.InventoryGroupList);
            // Clearing only when options exist avoids resetting InventoryGroup to empty on reports
            // that have no inventory-group parameter or an empty one.
            if (invGroupOption != null && invGroupOption.AvailableOptions.Any())
            {
                // Group options depend on the chosen inventories, so they are dropped here and the
                // displayed group text is blanked to match.
                invGroupOption.AvailableOptions.Clear();
                args.InventoryGroup = "";
            }

            //Now capture the text data.
            args.Inventory = ParameterValue.GetFirstTextValue(args.Parameters, this.CommandEnum);
        }
    }
}
