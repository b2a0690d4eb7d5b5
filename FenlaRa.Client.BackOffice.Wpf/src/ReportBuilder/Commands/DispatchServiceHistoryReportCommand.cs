/*
 * Produces the service-history report as a local SQLite database. Execute takes one of two paths.
 * If Args carries a data source, it builds the database from that data directly. Otherwise it
 * fetches the report from the back-office service, attaches the caller's parameters, runs
 * CsvHelper over the rows and builds the database from the response. Args must be set, for example
 * through MakeCommand, before any call.
 */
using System.Linq;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class DispatchServiceHistoryReportCommand : BaseReportCommand, IReportCommand<DispatchServiceHistoryReportResponse>
    {
        /// <summary>
        /// Handed to SqLiteHelper.GenerateDatabase as the command name on both paths.
        /// </summary>
        private const string NAME = "ServiceHistory";

        /// <summary>
        /// The as-cast turns both a null result and a result of another type into null. Either case
        /// is replaced with ServiceHelper.PopulateNullResponse's value.
        /// </summary>
        private static DispatchServiceHistoryReportResponse DispatchServiceHistoryReport(DispatchServiceHistoryReportRequest request)
        {
            var dispatchServiceHistoryReportResponse = new ServiceHelper().Call((IBackOfficeService service) => service.DispatchServiceHistory(request)) as DispatchServiceHistoryReportResponse;
            if (dispatchServiceHistoryReportResponse == null)
                dispatchServiceHistoryReportResponse = ServiceHelper.PopulateNullResponse<DispatchServiceHistoryReportResponse>();
            return dispatchServiceHistoryReportResponse;
        }

        /// <summary>
        /// Builds the request from Args' parameter list, run through Clone and ToList. This throws
        /// NullReferenceException if Args is unset.
        /// </summary>
        public DispatchServiceHistoryReportResponse GetReportInformation()
        {
            return DispatchServiceHistoryReport(new DispatchServiceHistoryReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            // With a data source present, the back-office service is never called.
            if (Args.HasDataSource)
            {

                var result = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
                }
            }
            else
            {
                var dispatchServiceHistoryReport = GetReportInformation();

                // If the service call fails, or the database build fails, response keeps its
                // initial values and DatabasePath stays unset.
                if (dispatchServiceHistoryReport != null && dispatchServiceHistoryReport.Success)
                {
                    var reportResponse = dispatchServiceHistoryReport;

                    // The parameters are placed on the report before the whole response goes to
                    // GenerateDatabase.
                    reportResponse.DispatchServiceHistory.ReportParameterCollection = Args.ReportParameterInformationList;

                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                        reportResponse.DispatchServiceHistory.Collection);

                    var result = SqLiteHelper.GenerateDatabase(CommandName, reportResponse);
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

        public Type CommandType
        {
            get { throw new NotImplementedException(); }
        }

        public ReportArgs Args
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a new command bound to args and leaves this instance's Args as it was.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new DispatchServiceHistoryReportCommand { Args = args };
        }
    }
}
