/*
 * Builds the tickets-closed-by-date report as a SQLite database, either from a data source already
 * held in Args or by paging through the back-office service. Without a data source, Execute
 * requests page one with a record count and derives the number of 5000-row pages. It fetches them
 * in parallel and merges their rows into the first response before generating the database.
 * Service calls go through GetTicketsByClosedDateExtended.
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
    public class TicketsByClosedDateCommand : BaseReportCommand, IReportCommand<GetTicketsByClosedDateExtendedResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        private const string NAME = "TicketsClosedorPaidExtended";

        public ReportResponse Execute()
        {
            var reportResponse = new ReportResponse();

            // Declared dynamic so either GenerateDatabase call can assign it; Success and
            // DatabasePath are bound at run time.
            dynamic response;

            // With a data source supplied, the database is built straight from it and no service
            // call is made.
            if (Args.HasDataSource)
            {
                response = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (response.Success)
                {
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = response.DatabasePath;
                }
            }

            else
            {
                const int take = 5000;

                var getDataResponse = GetReportInformation(1, take, true);

                // Ceiling division: 7500 records give 7500/5000 = 1 with remainder 2500, so 2
                // calls; 5000 gives 1; zero leaves Enumerable.Range empty.
                var numberOfCalls = getDataResponse.RecordCount%take == 0 ? getDataResponse.RecordCount/take : getDataResponse.RecordCount/take + 1;

                var ints = Enumerable.Range(1, numberOfCalls);

                // ConcurrentBag lets the parallel loop add from several threads; it keeps no
                // order, so merged rows follow no fixed page sequence.
                var getTicketsByClosedDateExtendedResponses = new ConcurrentBag<GetTicketsByClosedDateReportResponse>();

                Parallel.ForEach(ints, p =>
                {
                    getTicketsByClosedDateExtendedResponses.Add(GetReportInformation(p, take, false));
                });

                getDataResponse.TicketsByClosedDate.Collection.AddRange(getTicketsByClosedDateExtendedResponses.SelectMany(x => x.TicketsByClosedDate.Collection));

                if (getDataResponse != null && getDataResponse.Success)
                {
                    getDataResponse.TicketsByClosedDate.ReportParameterCollection = Args.ReportParameterInformationList;
                    // Parameters are attached and handed to CsvHelper before generation, so
                    // GenerateDatabase receives the collection as it stands after this call.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, getDataResponse.TicketsByClosedDate.Collection);

                    response = SqLiteHelper.GenerateDatabase<GetTicketsByClosedDateExtendedResponse>(CommandName, getDataResponse);

                    if (response.Success)
                    {
                        reportResponse.Success = true;
                        reportResponse.DatabasePath = response.DatabasePath;
                    }
                }
            }

            // Success and DatabasePath are set only when a database was generated successfully;
            // otherwise the response returns as constructed.
            return reportResponse;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new TicketsByClosedDateCommand
            {
                Args = args
            };
        }

        public GetTicketsByClosedDateExtendedResponse GetReportInformation()
        {
            return new GetTicketsByClosedDateExtendedResponse();
        }

        public GetTicketsByClosedDateExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
        {
            // Parameters go into a new list per request via ToList, so concurrent page requests do
            // not share one list object.
            var request = new GetTicketsByClosedDateExtendedRequest
            {
                Parameters = (from reportParameterInformation in Args.ReportParameterInformationList.Clone()
                    select reportParameterInformation).ToList(), CurrentPage = currentPage, Take = take, GetRecordCount = getRecordCount
            };
            
            return GetTicketsByClosedDateExtended(request);
        }

        private static GetTicketsByClosedDateExtendedResponse GetTicketsByClosedDateExtended(GetTicketsByClosedDateExtendedRequest request)
        {
            // The as cast gives null if the service result is another type; that and a null result
            // fall back to PopulateNullResponse.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.TicketsByClosedDateExtended(request)) as GetTicketsByClosedDateExtendedResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketsByClosedDateExtendedResponse>();
            }

            return response;
        }
    }
}
