/*
 * Builds the purchase vehicle report as a SQLite database, following the same flow as the tax
 * report command. Execute either stores a supplied data source directly, or asks the back-office
 * service for the first page of 5000 rows with its record count. It then fetches every page in
 * parallel and merges their rows into that first response. The make and model lists are taken from
 * one of the parallel page responses before the merged response goes to CsvHelper and
 * SqLiteHelper. GetReportInformation builds each paged request from the args' parameters, and
 * PurchaseVehicleReport makes the service call.
 */
using System;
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

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class PurchaseVehicleCommand : BaseReportCommand, IReportCommand<PurchaseVehicleExtendedResponse>
    {
        #region Constants

        private const string NAME = "PurchaseVehicleExtended";

        #endregion

        #region Implementation of ICommand<out ReportResponse>

        public ReportResponse Execute()
        {
            var result = new ReportResponse();
            if (Args.HasDataSource)
            {
                // The reply is dynamic, so Success and DatabasePath are resolved at run time. The
                // early return skips the service calls entirely.
                dynamic reply = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (reply.Success)
                {
                    result.Success = true;
                    result.DatabasePath = reply.DatabasePath;
                }

                return result;
            }


            int take = 5000;
            var lr = GetReportInformation(1, take, true);
            // Ceiling division: 5000 records give exactly 1 page and 5001 give 2. With 0 records,
            // Enumerable.Range(1, 0) is empty and no pages are fetched.
            var totalPages = lr.RecordCount%take == 0 ? lr.RecordCount/take : (lr.RecordCount/take) + 1;
            var pages = Enumerable.Range(1, totalPages);
            var reports = new ConcurrentBag<PurchaseVehicleExtendedResponse>();
            // The bag collects page responses from concurrent workers. Its enumeration order is
            // unspecified, so the merged rows are not in page order.
            Parallel.ForEach(pages, p => { reports.Add(GetReportInformation(p, take, false)); });
            lr.ReportItems.Collection.AddRange(reports.SelectMany(x => x.ReportItems.Collection));
            // FirstOrDefault on the bag picks whichever page response it yields first. When there
            // were no pages it is null, and the make and model lists from the first call stay as
            // they are.
            var firstReport = reports.FirstOrDefault();
            if (firstReport != null)
            {
                lr.MakeList = firstReport.MakeList;
                lr.ModelList = firstReport.ModelList;
            }
            if (lr != null && lr.Success)
            {
                var response = lr;
                response.ReportItems.ReportParameterCollection = Args.ReportParameterInformationList;
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, response.ReportItems.Collection);
                GenerateSqLiteDatabaseResponse sqLiteGenerateDatabaseResponse = SqLiteHelper.GenerateDatabase(CommandName, response);
                if (sqLiteGenerateDatabaseResponse.Success)
                {
                    result.Success = true;
                    result.DatabasePath = sqLiteGenerateDatabaseResponse.DatabasePath;
                }
            }

            return result;
        }

        #endregion

        #region Implementation of IReportCommand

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
            return new PurchaseVehicleCommand {Args = args};
        }

        public PurchaseVehicleExtendedResponse GetReportInformation()
        {
            return new PurchaseVehicleExtendedResponse();
        }

        public PurchaseVehicleExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
        {
            // Each request gets a new list from ToList, so the parallel page requests do not share
            // one list object.
            var request = new PurchaseVehicleExtendedRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                CurrentPage = currentPage,
                Take = take,
                GetRecordCount = getRecordCount
            };
            return PurchaseVehicleReport(request);
        }

        #endregion

        #region Private Methods

        private static PurchaseVehicleExtendedResponse PurchaseVehicleReport(PurchaseVehicleExtendedRequest request)
        {
            // A null or differently typed reply is replaced by a populated null response rather
            // than returned as null.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.PurchaseVehicleReport(request)) as PurchaseVehicleExtendedResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<PurchaseVehicleExtendedResponse>();
            }
            return response;
        }

        #endregion
    }
}
