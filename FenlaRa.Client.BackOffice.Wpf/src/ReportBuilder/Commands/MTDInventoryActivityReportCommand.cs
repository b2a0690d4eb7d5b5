/*
 * Produces the Mtd inventory activity report as a SQLite database and returns its path. If the
 * args already carry a data source, the database is built from that data; otherwise the report is
 * fetched from the back-office service first. MakeCommand creates an instance with Args set, and
 * every later call reads Args.
 */
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.BackOffice.Wpf.Views;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.Helpers.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class MTDInventoryActivityReportCommand : BaseReportCommand, IReportCommand<MtdInventoryActivityReportResponse>
    {
        private const string NAME = "MTDInventoryActivityExtended";

        /// <summary>
        /// Casts the service result to the expected type. A null or differently typed result is
        /// replaced by the helper's null-response object, so callers do not receive null from here.
        /// </summary>
        private static MtdInventoryActivityReportResponse MTDInventoryActivityReport(MtdInventoryActivityReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(s => s.MtdInventoryActivityReport(request)) as MtdInventoryActivityReportResponse;
            if (response == null)
                return ServiceHelper.PopulateNullResponse<MtdInventoryActivityReportResponse>();
            return response;

        }

        public MtdInventoryActivityReportResponse GetReportInformation()
        {
            // Builds the request from the args' parameter list. Args must be set first, otherwise
            // this throws a NullReferenceException.
            return MTDInventoryActivityReport(new MtdInventoryActivityReportRequest{Parameters = Args.ReportParameterInformationList.Clone().ToList()});
        }

        public ReportResponse Execute()
        {
            var retVal = new ReportResponse();
            // On this path the service is never called. result is dynamic, so Success and
            // DatabasePath are resolved at run time.
            if (Args.HasDataSource)
            {
                dynamic result = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (result.Success)
                {
                    retVal.Success = true;
                    retVal.DatabasePath = result.DatabasePath;
                }
            }
            else
            {
                var report = GetReportInformation();
                // If the fetch fails or the database step fails, retVal is returned exactly as it
                // was constructed.
                if (report != null && report.Success)
                {
                    var response = report;
                    // Attaches the caller's parameter list to the report data before CSV parameter
                    // handling and database generation use that data.
                    response.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, response.ReportData.Collection);
                    var sqlResponse = SqLiteHelper.GenerateDatabase(CommandName, response);
                    if (sqlResponse.Success)
                    {
                        retVal.Success = true;
                        retVal.DatabasePath = sqlResponse.DatabasePath;
                    }
                }
            }
            return retVal;
        }


        public string CommandName
        {
            // Both branches of Execute pass this name to SqLiteHelper.GenerateDatabase.
            get { return NAME; }
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new MTDInventoryActivityReportCommand { Args = args };
        }
    }
}
