/*
 * Builds the inventory pack history report as a SQLite database. Execute always asks the
 * back-office service for the data through GetReportInformation; it has no data-source shortcut.
 * It then attaches the caller's parameters, lets CsvHelper see the rows and passes the whole
 * response to SqLiteHelper, returning the database path when that succeeds. Args must be assigned,
 * as MakeCommand does, before use.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class InventoryPackHistoryCommand : BaseReportCommand, IReportCommand<InventoryPackHistoryReportResponse>
    {
        private const string NAME = "InventoryPackHistoryExtended";


        /// <summary>
        /// A reply that is null or of another type is replaced by PopulateNullResponse, so this
        /// method never returns null.
        /// </summary>
        private static InventoryPackHistoryReportResponse InventoryPackHistory(InventoryPackHistoryReportRequest request)
        {
            var result = new ServiceHelper().Call((IBackOfficeService service) => service.InventoryPackHistoryReport(request)) as InventoryPackHistoryReportResponse;

            if (result == null) result = ServiceHelper.PopulateNullResponse<InventoryPackHistoryReportResponse>();

            return result;
        }


        public InventoryPackHistoryReportResponse GetReportInformation()
        {
            // The request holds the very list object stored in Args, not a new list built from it.
            var request = new InventoryPackHistoryReportRequest { Parameters = Args.ReportParameterInformationList };

            return InventoryPackHistory(request);
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            var result = GetReportInformation();

            // Only a successful reply reaches the database step; otherwise the response is
            // returned without a path.
            if (result != null && result.Success)
            {
                var information = result;

                // Overwrites the returned parameter collection with the caller's list before the
                // database is built.
                information.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                // Called before GenerateDatabase, so the collection it has seen is the one written
                // out.
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, information.ReportData.Collection);

                var databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, information);

                if (databaseResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = databaseResponse.DatabasePath;
                }
            }

            return response;
        }

        public string CommandName { get { return NAME; } }

        public Type CommandType { get { throw new NotImplementedException(); } }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            // Returns a new command bound to the given args; this instance keeps its own Args.
            return new InventoryPackHistoryCommand { Args = args };
        }
    }
}
