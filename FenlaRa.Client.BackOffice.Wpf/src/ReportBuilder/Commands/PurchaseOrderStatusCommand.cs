/*
 * Fetches the purchase order status report from the back-office service in pages of 5000 rows and
 * writes the merged rows into a SQLite database. Execute first requests page 1 with a record
 * count, which sets how many pages there are. It then fetches every page concurrently and appends
 * their rows to the first response before parameter handling and database generation. MakeCommand
 * returns an instance with Args set, and every request depends on it.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.BackOffice.Wpf.Views;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.Helpers.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class PurchaseOrderStatusCommand : BaseReportCommand, IReportCommand<PurchaseOrderStatusExtendedResponse>
    {
        private const string NAME = "PurchaseOrderStatus";

        public ReportResponse Execute()
        {
            var retVal = new ReportResponse();

            const int take = 5000;
            var report = GetReportInformation(1, take, true);
            // Ceiling division of the record count by the page size. For example, 12001 records
            // gives 2 full pages plus a remainder, so 3 pages; 10000 gives exactly 2; 0 gives 0,
            // and the loop below then does nothing.
            var tasks = report.RecordCount % take == 0 ? report.RecordCount / take : (report.RecordCount/take+1);

            var pages = Enumerable.Range(1, tasks);
            // A concurrent bag is used because Parallel.ForEach adds to it from several threads.
            // The bag does not keep page order, so merged rows may not be in page order.
            var getPurchaseOrderStatusExtendedResponse = new ConcurrentBag<PurchaseOrderStatusExtendedResponse>();
            Parallel.ForEach(pages, p => getPurchaseOrderStatusExtendedResponse.Add(GetReportInformation(p, take,false)));
            // Flattens each page's collection and appends all of it to the first response's
            // collection, which is what gets written to the database.
            report.ReportData.Collection.AddRange(getPurchaseOrderStatusExtendedResponse.SelectMany(x => x.ReportData.Collection));
            
            if (report != null && report.Success)
            {
                var response = report;
                response.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;

                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, response.ReportData.Collection);
                var sqlResponse = SqLiteHelper.GenerateDatabase(CommandName, response);
                if (sqlResponse.Success)
                {
                    retVal.Success = true;
                    retVal.DatabasePath = sqlResponse.DatabasePath;
                }
            }
            return retVal;
        }


        public string CommandName
        {
            get { return NAME; }
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new PurchaseOrderStatusCommand { Args = args };
        }


        /// <summary>
        /// Returns an empty response without calling the service; Execute uses the paged overload
        /// instead.
        /// </summary>
        public PurchaseOrderStatusExtendedResponse GetReportInformation()
        {
            return new PurchaseOrderStatusExtendedResponse();
        }

        public PurchaseOrderStatusExtendedResponse GetReportInformation(int currentPage, int take,bool getRecordCount)
        {
            // GetRecordCount asks the service to report RecordCount, and Execute needs that count
            // to work out the number of pages.
            var request = new PurchaseOrderStatusExtendedRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                CurrentPage = currentPage,
                Take = take,
                GetRecordCount = getRecordCount
            };
            return PurchaseOrderStatusReport(request);
        }

        private static PurchaseOrderStatusExtendedResponse PurchaseOrderStatusReport(PurchaseOrderStatusExtendedRequest request)
        {
            // A null or differently typed service result becomes the helper's null-response object
            // instead of null.
            var response = new ServiceHelper().Call<IBackOfficeService>(s => s.PurchaseOrderStatusReport(request)) as PurchaseOrderStatusExtendedResponse;
            if (response == null)
                return ServiceHelper.PopulateNullResponse<PurchaseOrderStatusExtendedResponse>();
            return response;

        }
    }
}
