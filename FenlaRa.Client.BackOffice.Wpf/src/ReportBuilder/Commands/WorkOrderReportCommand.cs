using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    /// <summary>
    /// Report command for work orders: builds the local SQLite database from a supplied data
    /// source, or from server data with any CSV import applied.
    /// </summary>
    internal class WorkOrderReportCommand : BaseReportCommand, IReportCommand<WorkOrderReportResponse>
    {
        /// <summary>
        /// Passed to GenerateDatabase as the command name, so renaming it changes what the database
        /// is generated under.
        /// </summary>
        private const string NAME = "WorkOrderReport";

        #region Private Static Methods

        /// <summary>Method that uses the service helper to call the WorkOrderReport service method.</summary>
        /// <param name="request">The request that is sent to the server.</param>
        /// <returns>A WorkOrderReportResponse object.</returns>
        private static WorkOrderReportResponse WorkOrderReport(WorkOrderReportRequest request)
        {
            // The "as" cast yields null for any other result type; that null is replaced with an
            // empty response below.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.WorkOrderReport(request)) as WorkOrderReportResponse;

            // Return empty response if exception occurs
            if (result == null) result = ServiceHelper.PopulateNullResponse<WorkOrderReportResponse>();

            // Never null, so callers only need to test Success.
            return result;
        }

        #endregion Private Static Methods

        #region Public Properties

        /// <summary>
        /// Name of the command
        /// </summary>
        public string CommandName
        {
            get { return NAME; }
        }

        /// <summary>
        /// Arguments for the report
        /// </summary>
        public Wpf.ReportBuilder.Args.ReportArgs Args { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Gets the report information from the server
        /// </summary>
        /// <returns>The report response information from the server</returns>
        public WorkOrderReportResponse GetReportInformation()
        {
            // Get report data from the server
            var response = WorkOrderReport(new WorkOrderReportRequest { Parameters = (Args.ReportParameterInformationList).Clone().ToList() });

            return response;
        }

        /// <summary>
        /// Generates the data and other artifacts needed for the report
        /// </summary>
        /// <returns>The result of the execute command</returns>
        public ReportResponse Execute()
        {
            // Only a successful database generation flips this to success and sets DatabasePath.
            var result = new ReportResponse() { Success = false };

            // If a data source was passed in, don't call GetReportInformation
            if (Args.HasDataSource)
            {
                // The supplied data source skips the server call and the CSV merge entirely.
                var genDbResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (genDbResponse.Success)
                {
                    result.Success = true;
                    result.DatabasePath = genDbResponse.DatabasePath;
                }
            }
            else
            {
                // Get report data from the server
                var response = GetReportInformation();

                // An empty response from a failed call has Success false, so no database is built
                // from it.
                if (response != null && response.Success)
                {
                    WorkOrderReportResponse responseData = response;

                    // Parameters are attached first so the CSV step and the generated database
                    // both see the requested list.
                    responseData.Report.ReportParameterCollection = Args.ReportParameterInformationList;
                    //Used to check CSV import. If there is any data to import, it will assign the value to the information and then fill the database with the imported information.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, responseData.Report.Collection);

                    // Generated after the CSV merge so imported values end up in the database.
                    var genDbResponse = SqLiteHelper.GenerateDatabase(CommandName, responseData);

                    if (genDbResponse.Success)
                    {
                        result.Success = true;
                        result.DatabasePath = genDbResponse.DatabasePath;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Generates a new instance of the concrete command.
        /// </summary>
        /// <param name="args">Args that include the orientation and databasePath</param>
        /// <returns>A new instance of the concrete command</returns>
        public ICommand<ReportResponse> MakeCommand(Wpf.ReportBuilder.Args.ReportArgs args)
        {
            // Returns a fresh command bound to these args, leaving this instance unchanged.
            return new WorkOrderReportCommand { Args = args };
        }

        #endregion Public Methods
    }
}
