/*
 * Builds the inventory adjustments report as a SQLite database and returns where it was written.
 * Execute takes one of two paths. If Args already holds a data source, it turns that straight into
 * the database. Otherwise it fetches the report from the back-office service through
 * GetReportInformation, stamps the caller's parameters onto it, passes the rows to CsvHelper and
 * hands everything to SqLiteHelper. Args must be set, as MakeCommand does, before either method is
 * called.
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
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class InventoryAdjustmentsCommand : BaseReportCommand, IReportCommand<GetInventoryAdjustmentsReportResponse>
    {
        private const string NAME = "InventoryAdjustmentsExtended";


        /// <summary>
        /// Calls the service and casts its reply. A reply that is null or of another type is
        /// replaced by PopulateNullResponse, so callers get that object instead of null and must
        /// rely on its Success flag.
        /// </summary>
        private static GetInventoryAdjustmentsReportResponse InventoryAdjustmentsReport(GetInventoryAdjustmentsReportRequest request)
        {
            var result = new ServiceHelper().Call((IBackOfficeService service) => service.InventoryAdjustmentsReport(request)) as GetInventoryAdjustmentsReportResponse;

            if (result == null) result = ServiceHelper.PopulateNullResponse<GetInventoryAdjustmentsReportResponse>();

            return result;
        }


        public GetInventoryAdjustmentsReportResponse GetReportInformation()
        {
            // The request gets a new list produced by Clone().ToList() rather than the Args list
            // object itself. A null Args throws here.
            var request = new GetInventoryAdjustmentsReportRequest { Parameters = Args.ReportParameterInformationList.Clone().ToList() };

            return InventoryAdjustmentsReport(request);
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            // With a data source present, the service is never called and the method returns
            // early. Success is set to true only if the database was built.
            if (Args.HasDataSource)
            {
                var empty = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (empty.Success)
                {
                    response.Success = true;
                    response.DatabasePath = empty.DatabasePath;
                }

                return response;
            }

            var result = GetReportInformation();

            // A failed service reply skips the database step, so the response comes back with
            // neither Success set to true nor a DatabasePath.
            if (result != null && result.Success)
            {
                var information = result;

                // Replaces whatever parameter collection the service returned with the caller's
                // list, so the database carries the parameters actually requested.
                information.InventoryAdjustmentsReport.ReportParameterCollection = Args.ReportParameterInformationList;
                // Runs before GenerateDatabase, so any change it makes to the collection is what
                // gets written out.
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, information.InventoryAdjustmentsReport.Collection);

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
            // Each call returns a fresh command bound to the given args and leaves this instance
            // as it was.
            return new InventoryAdjustmentsCommand { Args = args };
        }
    }
}
