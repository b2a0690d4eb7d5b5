/*
 * Produces the cleared and uncleared payments report as a SQLite database. The data comes either
 * from a data source already in ReportArgs or is fetched page by page from the back-office
 * service. In the fetch path, a first call returns the record count and the page count is derived
 * from it. The pages are then requested in parallel and their rows are appended to the first
 * response. That response gets the parameter list attached, passes through CsvHelper and is handed
 * to SqLiteHelper. Execute reports success and the database path only when generation succeeds.
 */
#pragma warning disable 1591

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
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class ClearedUnclearedPaymentsCommand :
    BaseReportCommand,
        IReportCommand<GetClearedUnClearedPaymentExtendedResponse>
    {
        private const string NAME = "ClearedUnclearedPaymentsExtended";

        public ReportResponse Execute()
        {
            var reportResponse = new ReportResponse();


            // A data source supplied in Args skips the service entirely, as in the preview
            // command.
            if (Args.HasDataSource)
            {
                dynamic databaseGenerationResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (databaseGenerationResponse.Success)
                {
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = databaseGenerationResponse.DatabasePath;
                }
            }
            else
            {
                // Page size: each service request asks for at most 5000 rows.
                var take = 5000;
                // getRecordCount is true only here, and this response's RecordCount sizes the
                // paging below.
                var firstResponse = GetReportInformation(1, take, true);
                var totalPages = firstResponse.RecordCount / take;
                // Page count is the ceiling of RecordCount / take. For example, 12001 records give
                // 2 full pages plus remainder 1, so 3 pages, while 10000 gives exactly 2. Zero
                // records give 0, so Enumerable.Range yields nothing and no further calls run.
                var numOfPages = firstResponse.RecordCount % take == 0
                    ? totalPages
                    : totalPages + 1;
                var pages = Enumerable.Range(1, numOfPages);
                var responseBag = new ConcurrentBag<GetClearedUnClearedPaymentExtendedResponse>();
                // The lambdas run on several threads, so results go into a ConcurrentBag. The bag
                // keeps no page order, so appended rows need not follow page numbers.
                Parallel.ForEach(pages, p => responseBag.Add(GetReportInformation(p, take, false)));
                // Flattens every page's Collection and appends it to the first response's
                // Collection.
                firstResponse.ClearedUnClearedPayments.Collection.AddRange(responseBag.SelectMany(x => x.ClearedUnClearedPayments.Collection));

                if (firstResponse != null && firstResponse.Success)
                {
                    var response = firstResponse;
                    // The Args parameter list is attached before CsvHelper and database generation
                    // read the response.
                    response.ClearedUnClearedPayments.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, response.ClearedUnClearedPayments.Collection);
                    var sqLiteGenerationResponse = SqLiteHelper.GenerateDatabase(CommandName,
                        response);
                    if (sqLiteGenerationResponse.Success)
                    {
                        reportResponse.Success = true;
                        reportResponse.DatabasePath = sqLiteGenerationResponse.DatabasePath;
                    }
                }
            }

            return reportResponse;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            get { return GetType(); }
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ClearedUnclearedPaymentsCommand { Args = args };
        }

        /// <summary>
        /// This overload takes no paging values and returns a new response without calling the
        /// service. Execute uses the paged overload instead.
        /// </summary>
        public GetClearedUnClearedPaymentExtendedResponse GetReportInformation()
        {
            return new GetClearedUnClearedPaymentExtendedResponse();
        }

        /// <summary>
        /// currentPage counts from 1 and take is the page size. Parameters come from
        /// Clone().ToList() of the Args list for each request.
        /// </summary>
        public GetClearedUnClearedPaymentExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
        {
            var request = new GetClearedUnClearedPaymentExtendedRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                CurrentPage = currentPage,
                Take = take,
                GetRecordCount = getRecordCount
            };
            return ClearedUnclearedPayments(request);
        }

        /// <summary>
        /// Any result that is null or not this response type is replaced with the object from
        /// PopulateNullResponse.
        /// </summary>
        private static GetClearedUnClearedPaymentExtendedResponse ClearedUnclearedPayments(GetClearedUnClearedPaymentExtendedRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ClearedUnClearedPayments(request)) as
                           GetClearedUnClearedPaymentExtendedResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetClearedUnClearedPaymentExtendedResponse>();
            }
            return response;
        }
    }
}



#pragma warning restore 1591
