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
    /// Report command that builds a local SQLite database for the viewer, either from a supplied
    /// data source or from server data merged with any CSV import.
    /// </summary>
    internal class TruckMileageReportCommand : BaseReportCommand, IReportCommand<TruckMileageReportResponse>
    {
        /// <summary>
        /// Passed to GenerateDatabase as the command name, so renaming it changes what the database
        /// is generated under.
        /// </summary>
        private const string NAME = "TruckMileage";

        #region Private Static Methods

        /// <summary>Method that uses the service helper to call the TruckMileageReport service method.</summary>
        /// <param name="request">The request that is sent to the server.</param>
        /// <returns>A TruckMileageReportResponse object.</returns>
        private static TruckMileageReportResponse TruckMileageReport(TruckMileageReportRequest request)
        {
            // The "as" cast turns any result that is not a TruckMileageReportResponse into null,
            // which the next step replaces with an empty response.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.TruckMileageReport(request)) as TruckMileageReportResponse;

            // Return empty response if exception occurs
            if (result == null) result = ServiceHelper.PopulateNullResponse<TruckMileageReportResponse>();

            // Never null here, so callers can test Success directly.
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
        public TruckMileageReportResponse GetReportInformation()
        {
            // Get report data from the server
            var response = TruckMileageReport(new TruckMileageReportRequest { Parameters = (Args.ReportParameterInformationList).Clone().ToList() });

            return response;
        }

        /// <summary>
        /// Generates the data and other artifacts needed for the report
        /// </summary>
        /// <returns>The result of the execute command</returns>
        public ReportResponse Execute()
        {
            // Starts as failed; only a successful database generation sets Success and
            // DatabasePath, so every other path returns Success false with no path.
            var result = new ReportResponse() { Success = false };

            // If a data source was passed in, don't call GetReportInformation
            if (Args.HasDataSource)
            {
                // A supplied data source is used as it stands: the server is not called and no CSV
                // values are applied to it.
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

                // A failed call comes back as a populated empty response rather than null, so
                // Success is the check that stops an empty database being built from it.
                if (response != null && response.Success)
                {
                    TruckMileageReportResponse responseData = response;


                    // The parameters are attached before the CSV step and database generation so
                    // both see the same list the report was requested with.
                    responseData.Report.ReportParameterCollection = Args.ReportParameterInformationList;

                    //Used to check CSV import. If there is any data to import, it will assign the value to the information and then fill the database with the imported information.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, responseData.Report.Collection);

                    // Runs after the CSV step so the database holds the imported values rather
                    // than the raw server values.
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
            // Each call gives a new instance with its own Args, so one command can serve as a
            // factory for many report runs.
            return new TruckMileageReportCommand { Args = args };
        }

        #endregion Public Methods
    }
}
