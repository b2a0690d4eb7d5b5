/*
 * Builds the inventory pack status report as a SQLite database, either straight from a data source
 * carried in the args or from report data fetched from the back-office service. Execute is the
 * entry point and picks between the two paths. The private service call and GetReportInformation
 * both read Args, so Args must be set first, which MakeCommand does for each new instance.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.Helpers.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class InventoryPackStatusCommand
        : BaseReportCommand,
            IReportCommand<InventoryStatusReportResponse>,
            ICommandFactory<Args.ReportArgs, Response.ReportResponse>

    {
        /// <summary>
        /// The as cast turns a missing or differently typed reply into null, which is then swapped
        /// for the helper's placeholder response of this type.
        /// </summary>
        private static InventoryStatusReportResponse InventoryStatusReport(
            InventoryStatusReportRequest request)
        {
            var result =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.InventoryStatusReport(request)) as InventoryStatusReportResponse;

            if (result == null)
            {
                result =
                    ServiceHelper.PopulateNullResponse
                        <InventoryStatusReportResponse>();
            }

            return result;
        }

        private const string NAME = "InventoryPackStatusExtended";

        public InventoryStatusReportResponse GetReportInformation()
        {
            return
                InventoryStatusReport(
                    new InventoryStatusReportRequest
                    {
                        Parameters =
                            Args.ReportParameterInformationList
                    });
        }

        public Response.ReportResponse Execute()
        {
            var response = new Response.ReportResponse();
            // With a data source in the args, no service call is made and the source goes straight
            // to database generation.
            if (Args.HasDataSource)
            {
                var result = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
                }
            } else
            {
                var reportResponse = GetReportInformation();
                // Only a successful reply becomes a database; otherwise the response is returned
                // with whatever its constructor set.
                if (reportResponse != null && reportResponse.Success)
                {
                    var report = reportResponse;
                    // Attached before generation so the report given to GenerateDatabase carries
                    // the same parameter list the request was built from.
                    report.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, report.ReportData.Collection);

                    var result =
                        SqLiteHelper.GenerateDatabase(CommandName, report);

                    if (result.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = result.DatabasePath;
                    }
                }
            }

            return response;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Args.ReportArgs Args { get; set; }

        /// <summary>
        /// Returns a fresh command bound to the given args rather than reusing this instance.
        /// </summary>
        public Interfaces.ICommand<Response.ReportResponse> MakeCommand(Args.ReportArgs args)
        {
            return new InventoryPackStatusCommand
            {
                Args = args
            };
        }
    }
}
