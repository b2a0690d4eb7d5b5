namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands {
    using System.Linq;
    using Classes;
    using Args;
    using Base;
    using Helpers;
    using FenlaRa.Client.Helpers.Extensions;
    using Interfaces;
    using Response;
    using Service.Contracts.BackOffice;
    using Service.Contracts.BackOffice.Information;
    using Service.Contracts.BackOffice.RequestAndResponse;

    /// <summary>
    /// Class UserPositionCommand.
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base.BaseReportCommand" />
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces.IReportCommand" />
    /// </summary>
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base.BaseReportCommand" />
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces.IReportCommand" />
    internal class UserPositionCommand : BaseReportCommand, IReportCommand<UserPositionReportResponse> {
        /// <summary>
        /// The name
        /// </summary>
        private const string NAME = "UserPositions";

        /// <summary>
        /// Users the position.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>UserPositionReportResponse.</returns>
        private static UserPositionReportResponse UserPosition(UserPositionReportRequest request) {
            // A failed or null service call is replaced by PopulateNullResponse, so callers always
            // receive a response object and branch on Success rather than on null.
            UserPositionReportResponse response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.UserPosition(request)) as UserPositionReportResponse ??
                ServiceHelper.PopulateNullResponse<UserPositionReportResponse>();

            return response;
        }

        /// <summary>
        /// Gets the report information.
        /// </summary>
        /// <returns>UserPositionReportResponse.</returns>
        public UserPositionReportResponse GetReportInformation() {
            // The parameter list is cloned before it goes to the service, so the request carries
            // its own copy and later changes to Args do not alter it.
            return UserPosition(new UserPositionReportRequest {
                                                                  Parameters = Args.ReportParameterInformationList.Clone().ToList()
                                                              });
        }

        /// <summary>
        /// Occurs when the executable program is requested to execute this instance.
        /// </summary>
        /// <returns>ReportResponse.</returns>
        public ReportResponse Execute() {
            ReportResponse result = new ReportResponse();
            // Data already supplied in Args skips the service call; it is written to SQLite as
            // given, without attaching parameters or running the CSV step.
            if (Args.HasDataSource) {
                // GenerateDatabase is called with a dynamic argument here, so its result is
                // dynamic and Success and DatabasePath are resolved only at run time.
                dynamic response = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (response.Success) {
                    result.Success = true;
                    result.DatabasePath = response.DatabasePath;
                }
            } else {
                UserPositionReportResponse response = GetReportInformation();
                // Only a successful response is written out; on failure the command returns a
                // ReportResponse whose Success is still false and whose DatabasePath is unset.
                if (response != null && response.Success) {

                    UserPositionReportResponse data = response;
                    // The parameter collection is attached to the report data before the database
                    // is built, so the viewer can show the parameters the user chose.
                    data.UserPosition.ReportParameterCollection = Args.ReportParameterInformationList;

                    // This step runs before GenerateDatabase, so whatever it does to the
                    // collection appears in the database that gets written.
                    CsvHelper.HandleParameterIfExists<UserPositionReportInformation>(Args.ReportParameterInformationList,
                                                                                     data.UserPosition.Collection);

                    var sqliteResponse = SqLiteHelper.GenerateDatabase(CommandName, data);

                    if (sqliteResponse.Success) {
                        result.Success = true;
                        result.DatabasePath = sqliteResponse.DatabasePath;
                    }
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
        public System.Type CommandType {
            // Reading this property always throws, so callers must not query CommandType for this
            // command.
            get { throw new System.NotSupportedException(); }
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
            // Each call returns a new command bound to the given arguments; this instance's Args
            // is left untouched.
            return new UserPositionCommand {
                                               Args = args
                                           };
        }
    }
}
