/*
 * Builds the shipment profit report as a SQLite database, either directly from a data source in
 * the args or from data fetched through the back-office service's ShipmentProfitReport call.
 * Execute picks the path, attaches the args parameter list to fetched data, runs the CSV helper on
 * the row collection and generates the database under the ShipmentProfitExtended name. MakeCommand
 * creates a new instance per args, and Args must be set before Execute or GetReportInformation.
 */
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class ShipmentProfitReportCommand
        : BaseReportCommand,
            IReportCommand<ShipmentProfitReportResponse>,
            ICommandFactory<Args.ReportArgs, Response.ReportResponse>
    {
        /// <summary>
        /// Wraps the service's ShipmentProfitReport; a null or wrongly typed reply becomes the
        /// helper's placeholder response.
        /// </summary>
        private static ShipmentProfitReportResponse GrossProfitReport(
            ShipmentProfitReportRequest request)
        {
            var result =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.ShipmentProfitReport(request)) as ShipmentProfitReportResponse;

            if (result == null)
            {
                result =
                    ServiceHelper.PopulateNullResponse
                        <ShipmentProfitReportResponse>();
            }

            return result;
        }

        private const string NAME = "ShipmentProfitExtended";

        public ShipmentProfitReportResponse GetReportInformation()
        {
            // ToList over the cloned parameters gives the request a new list object, separate from
            // the list held in Args.
            return
                GrossProfitReport(
                    new ShipmentProfitReportRequest
                    {
                        Parameters =
                            Args.ReportParameterInformationList.Clone().ToList()
                    });
        }

        public Response.ReportResponse Execute()
        {
            var response = new Response.ReportResponse();

            // A data source skips the service call entirely.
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
                if (reportResponse != null && reportResponse.Success)
                {
                    var report = reportResponse;
                    // The list held in Args is attached here, not the list that was sent with the
                    // request.
                    report.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, report.ReportData.Collection);

                    var result =
                        SqLiteHelper.GenerateDatabase(CommandName, report);

                    // Success and DatabasePath are set only when generation succeeds.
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

        public Interfaces.ICommand<Response.ReportResponse> MakeCommand(Args.ReportArgs args)
        {
            return new ShipmentProfitReportCommand
            {
                Args = args
            };
        }
    }
}
