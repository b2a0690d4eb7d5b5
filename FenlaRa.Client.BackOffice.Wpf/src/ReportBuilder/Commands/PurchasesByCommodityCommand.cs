#region Using
using System.Collections.Concurrent;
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
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Builds the purchases-by-commodity report database by paging through the back-office service;
    /// unlike the adjustments command, it has no path for a supplied data source.
    /// </summary>
    class PurchasesByCommodityCommand : BaseReportCommand, IReportCommand<GetPurchasesbyCommodityExtendedResponse>
    {
        #region Constants
        private const string NAME = "PurchasesbyCommodityExtended"; 
        #endregion

        #region Implementation of ICommand

        public ReportResponse Execute()
        {
            var result = new ReportResponse();
            #region *** LargeOracleReportsProcessing ***

            // number of records we want to get by each thread
            const int take = 5000;

            // Get report data by requesting the first data set and getting the total number of records affected by the request.
            var getFirstDataSet = GetReportInformation(currentPage: 1, take: take, getRecordCount: true);

            // Determin how many times we need to make asynchronous call.
            var calcTimesToFetch = getFirstDataSet.RecordCount % take == 0 ? getFirstDataSet.RecordCount / take : getFirstDataSet.RecordCount / take + 1;

            // produce a sequential range of number from 1 to "calcTimesToFetch"
            IEnumerable<int> range = Enumerable.Range(1, calcTimesToFetch);

            // Responses arrive in completion order, not page order, so rows from later pages are
            // merged in no fixed sequence.
            var concurrentBag = new ConcurrentBag<GetPurchasesbyCommodityExtendedResponse>();

            // Create a parallel environment for each range number to passed it as a parameter to the API call
            Parallel.ForEach(range, p => concurrentBag.Add(GetReportInformation(p, take, false)));

            // Gather al records returned by the API to the one origin data set information.
            getFirstDataSet.ReportData.Collection.AddRange(concurrentBag.SelectMany(x => x.ReportData.Collection));

            // This swaps in the unit conversion list from an arbitrary response in the bag,
            // because a ConcurrentBag has no page order. The swap is skipped if the bag is empty.
            if (getFirstDataSet.ReportData.ReportUnitConversionList.Any() && !concurrentBag.IsEmpty)
            {
                getFirstDataSet.ReportData.ReportUnitConversionList = concurrentBag.First().ReportData.ReportUnitConversionList;
            }

            #endregion

            if (getFirstDataSet != null && getFirstDataSet.Success)
            {
                // The parameters are attached to the merged response so the viewer can show them
                // alongside the data.
                getFirstDataSet.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                // This applies to all merged rows, after every page has been added.
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, getFirstDataSet.ReportData.Collection);
                var sqLiteResponse = SqLiteHelper.GenerateDatabase(CommandName, getFirstDataSet);
                if (sqLiteResponse.Success)
                {
                    result.Success = true;
                    result.DatabasePath = sqLiteResponse.DatabasePath;
                }
            }

            return result;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            get { throw new NotImplementedException(); }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Returns a new command bound to the given arguments, leaving this instance unchanged.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new PurchasesByCommodityCommand
            {
                Args = args
            };
        }

        /// <summary>
        /// Returns an empty response without contacting the service.
        /// </summary>
        public GetPurchasesbyCommodityExtendedResponse GetReportInformation()
        {
            return new GetPurchasesbyCommodityExtendedResponse();
        }

        public GetPurchasesbyCommodityExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
        {
            var request = new GetPurchasesbyCommodityExtendedRequest();
            // Each page request gets its own parameter list, built per call, so parallel requests
            // do not share one list.
            request.Parameters = Args.ReportParameterInformationList.Clone().ToList();
            request.CurrentPage = currentPage;
            request.Take = take;
            request.GetRecordCount = getRecordCount;
            return GetPurchasesbyCommodityReport(request);
        }

        #endregion

        #region API CALL
        /// <summary>
        /// A null or differently typed service result becomes a populated null response, so Execute
        /// can read Success without a null check here.
        /// </summary>
        private static GetPurchasesbyCommodityExtendedResponse GetPurchasesbyCommodityReport(GetPurchasesbyCommodityExtendedRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.PurchasesbyCommodityReport(request)) as GetPurchasesbyCommodityExtendedResponse;
            if (result == null)
            {
                result = ServiceHelper.PopulateNullResponse<GetPurchasesbyCommodityExtendedResponse>();
            }
            return result;
        }
        #endregion 
    }
}
