/*
 * Builds the purchase adjustments report as a SQLite database. When Args carries a data source,
 * that data goes straight to the database helper. Otherwise the back-office service is asked for a
 * first page with the record count, every page is fetched in parallel, and their rows are merged
 * into the first response. The report parameters are then attached and the merged response is
 * handed to the database helper. Args must be set, as MakeCommand does, before Execute.
 */
#region Using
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
#endregion

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class PurchaseAdjustmentsCommand : BaseReportCommand, IReportCommand<PurchaseAdjustmentsExtendedResponse>
    {
        #region Constants
        /// <summary>
        /// Passed to SqLiteHelper.GenerateDatabase through CommandName in both branches of Execute.
        /// </summary>
        private const string NAME = "PurchaseAdjustmentsReport"; 
        #endregion

        #region Implementation of ICommand

        public ReportResponse Execute()
        {
            var result = new ReportResponse();

            if (Args.HasDataSource)
            {
                // Declared dynamic, so Success and DatabasePath on this response are bound at run
                // time; a missing member fails only when this branch runs.
                dynamic response = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (response.Success)
                {
                    result.Success = true;
                    result.DatabasePath = response.DatabasePath;
                }
            }
            else
            {
                // number of records we want to get by each thread
                const int take = 5000;

                // Get report data by requesting the first data set and getting the total number of records affected by the request.
                var getFirstDataSet = GetReportInformation(currentPage: 1, take: take, getRecordCount: true);

                // Determin how many times we need to make asynchronous call.
                var calcTimesToFetch = getFirstDataSet.RecordCount % take == 0 ? getFirstDataSet.RecordCount / take : getFirstDataSet.RecordCount / take + 1;

                // produce a sequential range of number from 1 to "calcTimesToFetch"
                IEnumerable<int> range = Enumerable.Range(1, calcTimesToFetch);

                // The page count above is a ceiling division: a RecordCount of 12000 with take
                // 5000 gives 2 + 1 = 3 pages, 10000 gives exactly 2, and 0 gives an empty range so
                // no parallel call is made. Threads add to this bag concurrently and it keeps no
                // order, so merged rows are not in page order.
                var concurrentBag = new ConcurrentBag<PurchaseAdjustmentsExtendedResponse>();

                // Create a parallel environment for each range number to passed it as a parameter to the API call
                Parallel.ForEach(range, p => concurrentBag.Add(GetReportInformation(p, take, false)));

                // Gather al records returned by the API to the one origin data set information.
                getFirstDataSet.PurchaseAdjustment.Collection.AddRange(concurrentBag.SelectMany(x => x.PurchaseAdjustment.Collection));

                if (getFirstDataSet != null && getFirstDataSet.Success)
                {
                    // Attaches the caller's parameter list to the merged data so it reaches
                    // GenerateDatabase together with the rows.
                    getFirstDataSet.PurchaseAdjustment.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, getFirstDataSet.PurchaseAdjustment.Collection);
                    var sqLiteResponse = SqLiteHelper.GenerateDatabase(CommandName, getFirstDataSet);
                    if (sqLiteResponse.Success)
                    {
                        result.Success = true;
                        result.DatabasePath = sqLiteResponse.DatabasePath;
                    }
                }
            }

            // Returned as constructed when the service response or the database generation is not
            // successful.
            return result;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            // Throws on every read, so callers must not query this property on this command.
            get { throw new NotImplementedException(); }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Returns a fresh command bound to args; this instance and its Args stay unchanged.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new PurchaseAdjustmentsCommand
            {
                Args = args
            };
        }

        public PurchaseAdjustmentsExtendedResponse GetReportInformation()
        {
            return new PurchaseAdjustmentsExtendedResponse();
        }

        public PurchaseAdjustmentsExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
        {
            // Built anew for each page so the parallel calls share no request object; only
            // CurrentPage and GetRecordCount differ between pages.
            var request = new PurchaseAdjustmentsExtendedRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                CurrentPage = currentPage,
                Take = take,
                GetRecordCount = getRecordCount
            };

            return PurchaseAdjustment(request);
        }

        #endregion

        #region API CALL
        private static PurchaseAdjustmentsExtendedResponse PurchaseAdjustment(PurchaseAdjustmentsExtendedRequest request)
        {
            // The as cast yields null when the service returns null or another response type; that
            // case is replaced below.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.PurchaseAdjustment(request)) as PurchaseAdjustmentsExtendedResponse;
            if (result == null)
            {
                result = ServiceHelper.PopulateNullResponse<PurchaseAdjustmentsExtendedResponse>();
            }
            return result;
        }

        #endregion
    }
}
