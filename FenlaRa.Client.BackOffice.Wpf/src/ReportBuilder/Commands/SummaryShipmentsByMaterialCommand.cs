/*
 * Turns the shipment-summary-by-material report into a SQLite database and returns its path in a
 * ReportResponse. When Args already holds a data source, Execute builds the database straight from
 * it. Otherwise it calls the back-office service with a copy of the report parameters, attaches
 * the parameter list from Args to the returned report data, applies CSV parameter handling to the
 * rows and then builds the database from that response. Args must be set before Execute runs, and
 * MakeCommand gives back a new instance bound to the args it is given.
 */
using System;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class SummaryShipmentsByMaterialCommand : BaseReportCommand,
        IReportCommand<ShipmentSummaryByMaterialReportResponse>
    {
        private const string NAME = "SummaryShipmentsByMaterialExtended";

        private static ShipmentSummaryByMaterialReportResponse ShipmentSummaryByMaterial(
            ShipmentSummaryByMaterialReportRequest request)
        {
            // The reply is cast with as, so a reply of any other type also ends up null and takes
            // the fallback below.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ShipmentSummaryByMaterialReport(request), false, null)
                as ShipmentSummaryByMaterialReportResponse;

            if (response == null)
            {
                // Replacing null here means GetReportInformation hands back whatever
                // PopulateNullResponse builds instead of null.
                response = ServiceHelper.PopulateNullResponse<ShipmentSummaryByMaterialReportResponse>();
            }

            return response;
        }

        public ShipmentSummaryByMaterialReportResponse GetReportInformation()
        {
            // ToList gives the request its own parameter list, separate from the one kept in Args.
            return ShipmentSummaryByMaterial(new ShipmentSummaryByMaterialReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            var reportResponse = new ReportResponse();
            // With a data source present, no service call is made; result is dynamic, so Success
            // and DatabasePath are looked up at run time.
            if (Args.HasDataSource)
            {
                dynamic result = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (result.Success)
                {
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = result.DatabasePath;
                }
            }
            else
            {
                ShipmentSummaryByMaterialReportResponse response = GetReportInformation();

                // If the call or the database step fails, the ReportResponse goes back as it was
                // constructed, with no DatabasePath set.
                if (response != null && response.Success)
                {
                    ShipmentSummaryByMaterialReportResponse ssbmrr = response;
                    // The report data gets the list from Args itself, not the copy that was sent
                    // to the service.
                    ssbmrr.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, ssbmrr.ReportData.Collection);

                    GenerateSqLiteDatabaseResponse databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, ssbmrr);
                    if (databaseResponse.Success)
                    {
                        reportResponse.Success = true;
                        reportResponse.DatabasePath = databaseResponse.DatabasePath;
                    }
                }
            }

            return reportResponse;
        }

        public string CommandName { get { return NAME; } }

        /// <summary>
        /// Reading CommandType always throws NotSupportedException.
        /// </summary>
        public Type CommandType { get { throw new NotSupportedException(); } }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new SummaryShipmentsByMaterialCommand
            {
                Args = args
            };
        }
    }
}
