namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using System;

    using Args;
    using Helpers;
    using Interfaces;

    using Models;
    using Models.Report;

    using FenlaRa.Service.Contracts;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// Class PeriodicTotalsFilterCommand.
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    /// </summary>
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    public class PeriodicTotalsFilterCommand : ICommand, ICommandFactory
    {
        /// <summary>
        /// Gets the command enum.
        /// </summary>
        /// <value>The command enum.</value>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.PeriodicTotalsGroup;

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
            // Execute is a no-op until a view model is attached.
            if (this.Args == null)
                return;

            // The grouping is stored as a PeriodicTotalsGroup enum value and read back as such.
            var check = ParameterValue.GetEnum<PeriodicTotalsGroup>(this.Args.Parameters, this.CommandEnum);
            this.Args.PeriodicTotalsFilter = check;
        }

        /// <summary>
        /// Makes the command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ICommand.</returns>
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var retval = new PeriodicTotalsFilterCommand
            {
                Args = args
            };
            // The subscription keeps this factory alive for as long as the view model holds it.
            retval.Args.PropertyChangedHandler += this.PropertyChangedHandler;
            return retval;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only periodic-totals-grouping changes are handled; everything else is ignored.
            if (propertyChangedEventArgs.Type != this.CommandEnum) return;

            var args = sender as ViewReportParameterViewModel;
            if (args == null) return;

            // The direct cast throws if Value is null or not a PeriodicTotalsGroup.
            ParameterValue.SetEnumValue(args.Parameters, this.CommandEnum, (PeriodicTotalsGroup)propertyChangedEventArgs.Value);
        }

    }
}
