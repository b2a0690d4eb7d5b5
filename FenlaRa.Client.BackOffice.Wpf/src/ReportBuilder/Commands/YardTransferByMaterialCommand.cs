/*
 * Produces the yard transfer by material report as a SQLite database and returns its path. When
 * Args carries a data source, Execute builds the database from that alone. Otherwise it requests
 * the data from the back-office service through GetReportInformation, puts the caller's parameters
 * on the returned report data, lets CsvHelper see the rows and gives the response to SqLiteHelper.
 * Args must be set before use, which MakeCommand does.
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
    internal class YardTransferByMaterialCommand : BaseReportCommand, IReportCommand<YardTransferReportResponse>
    {
        private const string NAME = "YardTransferByMaterial";


        private static YardTransferReportResponse YardTransferReport(YardTransferReportRequest request)
        {
            // The as-cast yields null for a null or differently typed reply. That case is turned
            // into the PopulateNullResponse object, so callers check Success rather than null.
            var result = new ServiceHelper().Call((IBackOfficeService service) => service.YardTransferReport(request)) as YardTransferReportResponse;

            if (result == null) result = ServiceHelper.PopulateNullResponse<YardTransferReportResponse>();

            return result;
        }


        public YardTransferReportResponse GetReportInformation()
        {
            // Sends a new list from Clone().ToList() instead of the Args list object, so the
            // request does not share that list.
            var request = new YardTransferReportRequest { Parameters = Args.ReportParameterInformationList.Clone().ToList() };

            return YardTransferReport(request);
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            // The early return means a supplied data source always wins and no service call is
            // made. A failed build leaves Success not set to true.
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

            // If the service reports failure, nothing is written and the response has no
            // DatabasePath.
            if (result != null && result.Success)
            {
                var information = result;

                // Swaps in the caller's parameter list so the generated database reflects the
                // parameters that were requested.
                information.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                // Has to run before GenerateDatabase for its effect on the collection to reach the
                // database.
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
            // Creates a separate command for the given args rather than changing this one.
            return new YardTransferByMaterialCommand { Args = args };
        }
    }
}
