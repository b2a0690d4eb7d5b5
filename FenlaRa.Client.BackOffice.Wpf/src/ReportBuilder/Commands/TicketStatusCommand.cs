/*
 * Builds the ticket-status report by fetching it from the back-office service in pages of 5000
 * rows. Execute first asks for page 1 with a record count and works out how many pages that count
 * needs. It then requests pages 1 through that number in parallel and appends all of their rows to
 * the first response's collection. After that it applies CSV parameter handling and builds a
 * SQLite database, returning its path in a ReportResponse. Each page request carries its own list
 * of the parameters held in Args. Null service replies are replaced by PopulateNullResponse.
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

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class TicketStatusCommand : BaseReportCommand,
        IReportCommand<TicketStatusExtendedResponse>
    {
        private const string NAME = "TicketStatus";

        #region IReportCommand Interface
        public ReportResponse Execute()
        {
            var reportResponse = new ReportResponse();
            const int take = 5000;
            TicketStatusExtendedResponse ticketstatusReportResponse = GetReportInformation(1, take, true);
            // This is a ceiling division: a count of 12000 gives 12000 / 5000 + 1 = 3 pages, 10000
            // gives exactly 2, and 0 gives 0.
            int loops = ticketstatusReportResponse.RecordCount % take == 0
                ? ticketstatusReportResponse.RecordCount / take
                : ticketstatusReportResponse.RecordCount / take + 1;
            // With zero pages the range is empty, so no further requests are made.
            IEnumerable<int> intCollection = Enumerable.Range(1, loops);
            // A ConcurrentBag is needed because the parallel loop adds to it from several threads;
            // its order does not follow page order.
            var ticketStatusReportResponses = new ConcurrentBag<TicketStatusExtendedResponse>();
            Parallel.ForEach(intCollection, p => ticketStatusReportResponses.Add(GetReportInformation(p, take, false)));
            // Rows from every fetched page are appended to the collection of the first response.
            ticketstatusReportResponse.TicketStatus.Collection.AddRange(ticketStatusReportResponses
                .SelectMany(x => x.TicketStatus.Collection));

            if (ticketstatusReportResponse != null && ticketstatusReportResponse.Success)
            {
                TicketStatusExtendedResponse result = ticketstatusReportResponse;
                // The report data gets the list from Args itself, not the per-request copies.
                result.TicketStatus.ReportParameterCollection = Args.ReportParameterInformationList;
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, result.TicketStatus.Collection);

                GenerateSqLiteDatabaseResponse databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, result);
                // If Success is false, reportResponse goes back without a DatabasePath.
                if (databaseResponse.Success)
                {
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = databaseResponse.DatabasePath;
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
            return new TicketStatusCommand
            {
                Args = args
            };
        }
        #endregion

        #region IReportCommand<TicketStatusExtendedResponse> Implementation
        /// <summary>
        /// Returns a new empty response without calling the service; Execute uses the paged
        /// overload instead.
        /// </summary>
        public TicketStatusExtendedResponse GetReportInformation()
        {
            return new TicketStatusExtendedResponse();
        }

        /// <summary>
        /// Execute passes page numbers starting at 1 and asks for the record count only on its
        /// first call.
        /// </summary>
        public TicketStatusExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
        {
            var request = new TicketStatusExtendedRequest();
            request.Parameters = Args.ReportParameterInformationList.Clone().ToList();
            request.CurrentPage = currentPage;
            request.Take = take;
            request.GetRecordCount = getRecordCount;
            return TicketStatusReport(request);
        }

        private static TicketStatusExtendedResponse TicketStatusReport(TicketStatusExtendedRequest request)
        {
            // The as cast turns a reply of any other type into null, which then takes the fallback
            // below.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.TicketStatusReport(request), false, null) as TicketStatusExtendedResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<TicketStatusExtendedResponse>();
            }

            return response;
        }
        #endregion
    }
}
