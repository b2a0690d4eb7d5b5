/*
 * Builds the tickets-awaiting-approval report by paging through the back-office service and
 * writing the merged rows into a SQLite database. Execute asks for page one with a record count
 * and derives the number of 5000-row pages. It then fetches those pages in parallel through
 * GetReportInformation and appends their rows to the first response. Each request goes through
 * TicketsAwaitingApprovalReport, and Args must be set first because every request reads its
 * parameter list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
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
    public class TicketsAwaitingApprovalCommand : BaseReportCommand, IReportCommand<TicketsAwaitingApprovalExtendedResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        private const string NAME = "TicketsAwaitingApproval";

        public ReportResponse Execute()
        {
            var reportResponse = new ReportResponse();

            const int take = 5000;

            var getDataResponse = GetReportInformation(1, take, true);

            // Ceiling division of RecordCount by take: 12001 records give 12001/5000 = 2 with
            // remainder 2001, so 3 calls; exactly 10000 gives 2; zero gives 0.
            var numberOfCalls = getDataResponse.RecordCount%take == 0 ? getDataResponse.RecordCount/take : getDataResponse.RecordCount/take + 1;

            var ints = Enumerable.Range(1, numberOfCalls);

            // A ConcurrentBag lets the parallel loop add from several threads; it keeps no order,
            // so pages merge in no fixed sequence.
            var getTicketsAwaitingApprovalReportResponses = new ConcurrentBag<TicketsAwaitingApprovalExtendedResponse>();

            Parallel.ForEach(ints, p =>
            {
                getTicketsAwaitingApprovalReportResponses.Add(GetReportInformation(p, take, false));
            });

            // Rows from every page response are appended to the first response, which then carries
            // the whole report.
            getDataResponse.ReportData.Collection.AddRange(getTicketsAwaitingApprovalReportResponses.SelectMany(x => x.ReportData.Collection));

            if (getDataResponse != null && getDataResponse.Success)
            {
                getDataResponse.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, getDataResponse.ReportData.Collection);

                var response = SqLiteHelper.GenerateDatabase<TicketsAwaitingApprovalExtendedResponse>(CommandName, getDataResponse);

                if (response.Success)
                {
                    // Set only when both the data fetch and database generation succeeded;
                    // otherwise the response returns as constructed.
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = response.DatabasePath;
                }
            }

            return reportResponse;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new TicketsAwaitingApprovalCommand
            {
                Args = args
            };
        }

        public TicketsAwaitingApprovalExtendedResponse GetReportInformation()
        {
            return new TicketsAwaitingApprovalExtendedResponse();
        }

        public TicketsAwaitingApprovalExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
        {
            // Each request gets its own list built with ToList, so parallel calls do not share one
            // list object.
            var request = new TicketsAwaitingApprovalExtendedRequest
            {
                Parameters =
                    (from reportParameterInformation in Args.ReportParameterInformationList.Clone()
                        select reportParameterInformation).ToList(), CurrentPage = currentPage,
                Take = take,
                GetRecordCount = getRecordCount
            };

            return TicketsAwaitingApprovalReport(request);
        }

        private static TicketsAwaitingApprovalExtendedResponse TicketsAwaitingApprovalReport(TicketsAwaitingApprovalExtendedRequest request)
        {
            // The as cast yields null when the service result is another type; that and a null
            // result both fall back to PopulateNullResponse.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.TicketsAwaitingApprovalReport(request)) as TicketsAwaitingApprovalExtendedResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<TicketsAwaitingApprovalExtendedResponse>();
            }

            return response;
        }
    }
}
