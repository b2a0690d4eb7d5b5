namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands {
    using System;

    using Args;
    using Base;
    using Helpers;
    using Interfaces;
    using Response;

    /// <summary>
    /// Class VinReportCommand
    /// Implements the <see cref="Base.BaseReportCommand" />
    /// </summary>
    /// <seealso cref="Base.BaseReportCommand" />
    public class VinReportCommand : BaseReportCommand, IReportCommand {
        /// <summary>
        /// The name
        /// </summary>
        private const string NAME = "VinReport";

        /// <summary>
        /// Occurs when the load program is requested to execute this instance.
        /// </summary>
        /// <returns>ReportResponse.</returns>
        public ReportResponse Execute() {
            ReportResponse result = new ReportResponse();
            // This command has no service call, so it only writes data supplied in Args. Without a
            // data source nothing is written and Success stays false.
            if (Args.HasDataSource) {
                // The dynamic source makes GenerateDatabase resolve at run time, so Success and
                // DatabasePath on its result are checked only when the code runs.
                dynamic response = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (response.Success) {
                    result.Success = true;
                    result.DatabasePath = response.DatabasePath;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets a value indicating whether the name of this instance.
        /// </summary>
        /// <value><c>true</c> if this instance is name; otherwise, <c>false</c>.</value>
        public string CommandName {
            get { return NAME; }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type CommandType {
            // Reading this property always throws, so callers must not query CommandType for this
            // command.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets or sets the arguments.
        /// </summary>
        /// <value>The arguments.</value>
        public ReportArgs Args { get; set; }

        /// <summary>
        /// Makes the command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ICommand&lt;ReportResponse&gt;.</returns>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args) {
            // Returns a new command bound to the given arguments rather than reusing this
            // instance.
            return new VinReportCommand {
                                            Args = args
                                        };
        }
    }
}
