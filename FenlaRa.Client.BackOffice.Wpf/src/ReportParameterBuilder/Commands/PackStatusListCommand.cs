namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using System;
    using System.Collections.Generic;

    using Args;
    using Helpers;
    using Interfaces;

    using Models;
    using Models.Report;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// Class PackStatusListCommand.
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    /// </summary>
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    public class PackStatusListCommand : ICommand, ICommandFactory
    {
        /// <summary>
        /// Gets the command enum.
        /// </summary>
        /// <value>The command enum.</value>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.PackStatusList;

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
            // Without a view model there is nothing to populate.
            if (this.Args == null)
                return;

            // Only the first stored pack status text is shown, even when several are selected.
            this.Args.PackStatus = ParameterValue.GetFirstTextValue(this.Args.Parameters, this.CommandEnum);
        }

        /// <summary>
        /// Makes the command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ICommand.</returns>
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var retval = new PackStatusListCommand
            {
                Args = args
            };
            // The factory's handler, not the new command's, is attached and is never detached
            // here.
            retval.Args.PropertyChangedHandler += this.PropertyChangedHandler;
            return retval;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Each command sees every change on the view model, so it filters on its own control
            // type.
            if (propertyChangedEventArgs.Type != this.CommandEnum) return;
            var args = sender as ViewReportParameterViewModel;
            if (args == null) return;

            // Pack statuses are enum-valued, hence the enum variant of the option setter; a Value
            // that is not a PackStatusDataModel collection is passed on as null.
            ParameterValue.SetEnumAvailableOptions(
                    propertyChangedEventArgs.Value as ICollection<PackStatusDataModel>,
                    args.Parameters,
                    this.CommandEnum,
                    //This is the text that appears in the drop-down.
                    Helper.GetTextOptionsText(TextBindingName.PackStatus),
                    o =>
                    {
                        //This is the value field, which determines what the text value will be when we save the report parameters, and what will show
                        //with the report is rendered (for those reports that REQUIRE an commodity, which right now doesn't appear to be any, but we
                        //might want to refactor them later).
                        return o.Display;
                    }
                );
            //Now capture the text data.
            args.PackStatus = ParameterValue.GetFirstTextValue(args.Parameters, this.CommandEnum);
        }

    }
}
