using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    /// <summary>
    /// Weight Variances
    /// </summary>
    public class WeightVariancesByMillReportCommand : BaseReportCommand, IReportCommand<WeightVariancesByMillReportResponse>
    {
        /// <summary>
        /// Passed to GenerateDatabase as the command name, so renaming it changes what the database
        /// is generated under.
        /// </summary>
        private const string NAME = "WeightVariancesByMill";

        #region Private Static Methods

        /// <summary>Method that uses the service helper to call the WeightVariancesByMillReport service method.</summary>
        /// <param name="request">The request that is sent to the server.</param>
        /// <returns>A WeightVariancesByMillReportResponse object.</returns>
        private static WeightVariancesByMillReportResponse WeightVariancesByMillReport(WeightVariancesByMillReportRequest request)
        {
            // The "as" cast makes any other result type null, which is then replaced by an empty
            // response.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.WeightVariancesByMillReport(request)) as WeightVariancesByMillReportResponse;

            // Return empty response if exception occurs
            if (result == null) result = ServiceHelper.PopulateNullResponse<WeightVariancesByMillReportResponse>();

            // Never null, so GetReportInformation and Execute can rely on a response object.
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
        /// Arguments for the command
        /// </summary>
        public Wpf.ReportBuilder.Args.ReportArgs Args { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Gets the report information from the server
        /// </summary>
        /// <returns>The report response information from the server</returns>
        public WeightVariancesByMillReportResponse GetReportInformation()
        {
            // Get report data from the server
            var response = WeightVariancesByMillReport(new WeightVariancesByMillReportRequest { Parameters = (Args.ReportParameterInformationList).Clone().ToList() });

            return response;
        }

        /// <summary>
        /// Generates the data and other artifacts needed for the report
        /// </summary>
        /// <returns>The result of the execute command</returns>
        public ReportResponse Execute()
        {
            // Stays failed unless the database is generated, so a failed call or generation
            // returns no DatabasePath.
            var result = new ReportResponse() { Success = false };

            // Get report data from the server
            var response = GetReportInformation();

            // Unlike the other report commands, there is no data source branch, so this always
            // calls the server even when Args carries a data source.
            if (response != null && response.Success)
            {
                WeightVariancesByMillReportResponse responseData = response;


                // This response keeps its data under ReportData rather than Report; the parameters
                // go on it before the CSV merge and database build.
                responseData.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;

                //Used to check CSV import. If there is any data to import, it will assign the value to the information and then fill the database with the imported information.
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, responseData.ReportData.Collection);

                // Must follow the CSV step so imported values reach the database.
                var genDbResponse = SqLiteHelper.GenerateDatabase(CommandName, responseData);

                if (genDbResponse.Success)
                {
                    result.Success = true;
                    result.DatabasePath = genDbResponse.DatabasePath;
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
            // A new instance per call keeps Args from being shared between report runs.
            return new WeightVariancesByMillReportCommand { Args = args };
        }

        #endregion Public Methods
    }
}
