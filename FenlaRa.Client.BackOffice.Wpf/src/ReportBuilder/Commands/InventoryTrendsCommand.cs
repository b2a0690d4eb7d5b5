/*
 * Builds the inventory trends report as a SQLite database by always fetching data from the
 * back-office service, with no branch for a data source in the args. Execute requests the report
 * with the args parameter list, passes the whole report data to the CSV helper, then generates the
 * database under the InventoryTrends name. MakeCommand hands out new instances, each with its own
 * Args, which must be set before Execute runs.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class InventoryTrendsCommand
        : BaseReportCommand,
            IReportCommand<InventoryTrendsReportResponse>,
            ICommandFactory<Args.ReportArgs, Response.ReportResponse>

    {
        /// <summary>
        /// A null or wrongly typed reply from the as cast is replaced by the helper's placeholder
        /// response.
        /// </summary>
        private static InventoryTrendsReportResponse InventoryTrendsReport(
            InventoryTrendsReportRequest request)
        {
            var result =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.InventoryTrendsReport(request)) as InventoryTrendsReportResponse;

            if (result == null)
            {
                result =
                    ServiceHelper.PopulateNullResponse
                        <InventoryTrendsReportResponse>();
            }

            return result;
        }

        private const string NAME = "InventoryTrends";

        public InventoryTrendsReportResponse GetReportInformation()
        {
            return
                    InventoryTrendsReport(
                        new InventoryTrendsReportRequest
                        {
                            Parameters =
                                Args.ReportParameterInformationList
                        });
        }

        public Response.ReportResponse Execute()
        {
            var response = new Response.ReportResponse();
            // Every Execute call goes to the service, whatever the args hold.
            var reportResponse = GetReportInformation();
            if (reportResponse != null && reportResponse.Success)
            {
                var report = reportResponse;
                // The whole ReportData is passed here, not its Collection, and no parameter
                // collection is attached to it beforehand.
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, report.ReportData);

                var result =
                    SqLiteHelper.GenerateDatabase(CommandName, report);

                // DatabasePath is copied only when generation succeeds; otherwise the response
                // stays as constructed.
                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
                }
            }

            return response;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Args.ReportArgs Args { get; set; }

        public Interfaces.ICommand<Response.ReportResponse> MakeCommand(Args.ReportArgs args)
        {
            return new InventoryTrendsCommand
            {
                Args = args
            };
        }
    }
}
