namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice;

    using Args;
    using Helpers;
    using Interfaces;

    using Models;
    using Models.Report;

    /// <summary>
    /// Class PackStatusFilterCommand.
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    /// </summary>
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommand" />
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces.ICommandFactory" />
    public class PackStatusFilterCommand : ICommand, ICommandFactory
    {
        /// <summary>
        /// Gets the command enum.
        /// </summary>
        /// <value>The command enum.</value>
        public ReportParameterControlTypes CommandEnum => ReportParameterControlTypes.PackStatusFilter;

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
            // Nothing to read from when no view model is attached.
            if (this.Args == null)
                return;

            // The pack status is stored as an enum value rather than text, so it is read back as
            // PackStatus directly.
            var packStatusSelected = ParameterValue.GetEnum<PackStatus>(this.Args.Parameters, this.CommandEnum);
            this.Args.PackStatusFilter = packStatusSelected;
        }

        /// <summary>
        /// Makes the command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ICommand.</returns>
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var retval = new PackStatusFilterCommand
            {
                Args = args
            };
            // The handler belongs to this factory instance and stays attached for the life of the
            // view model.
            retval.Args.PropertyChangedHandler += this.PropertyChangedHandler;
            return retval;
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only pack-status-filter changes are handled; other commands' events pass through.
            if (propertyChangedEventArgs.Type != this.CommandEnum) return;

            var args = sender as ViewReportParameterViewModel;
            if (args == null) return;

            // The direct cast throws if Value is null or not a PackStatus, unlike the "as" casts
            // in the list commands.
            ParameterValue.SetEnumValue(args.Parameters, this.CommandEnum, (PackStatus)propertyChangedEventArgs.Value);
        }

    }
}
