/*
 * Builds the purchase tax report as a SQLite database for the report viewer. Execute either stores
 * a data source already supplied in the args, or fetches the report from the back-office service
 * in pages of 5000 rows. For the service path, a first call returns the record count, then every
 * page is requested in parallel and their rows are merged into that first response. Each page
 * request goes through GetReportInformation, which puts the args' parameters into a request, and
 * TaxReport, which makes the service call. Args must be set before Execute runs, as MakeCommand
 * does.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class PurchaseTaxReportCommand : BaseReportCommand, IReportCommand<PurchaseTaxExtendedResponse>
    {
        #region Constants

        private const string NAME = "TaxReportExtended";

        #endregion

        #region Implementation of ICommand<out ReportResponse>

        public ReportResponse Execute()
        {
            var result = new ReportResponse();
            if (Args.HasDataSource)
            {
                // The reply is dynamic, so Success and DatabasePath are bound at run time. When
                // the reply fails, the result is returned without Success being set and no service
                // call is made.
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
            // Rounds the page count up: 12001 records give 2 full pages plus one for the 2001 left
            // over, so 3. Zero records give no pages, and the parallel loop does nothing.
            var totalPages = lr.RecordCount % take == 0 ? lr.RecordCount / take : (lr.RecordCount / take) + 1;
            var pages = Enumerable.Range(1, totalPages);
            var purchaseTaxExtendedResponse = new ConcurrentBag<PurchaseTaxExtendedResponse>();
            // Pages are fetched concurrently, so their responses go into a ConcurrentBag. The bag
            // keeps no order, so rows are appended in whatever order it yields them.
            Parallel.ForEach(pages, p =>
            {
                purchaseTaxExtendedResponse.Add(GetReportInformation(p, take, false));
            });

            lr.ReportItems.Collection.AddRange(purchaseTaxExtendedResponse.SelectMany(x => x.ReportItems.Collection));

            if (lr != null && lr.Success)
            {
                var response = lr;
                // The parameter list is attached to the merged items and handed to CsvHelper
                // before the SQLite database is built from the whole response.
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
            return new PurchaseTaxReportCommand { Args = args };
        }

        public PurchaseTaxExtendedResponse GetReportInformation()
        {
            return new PurchaseTaxExtendedResponse();
        }

        public PurchaseTaxExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
        {
            var request = new PurchaseTaxExtendedRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                CurrentPage = currentPage,
                Take = take,
                GetRecordCount = getRecordCount
            };
            return TaxReport(request);
        }

        #endregion

        #region Private Methods

        private static PurchaseTaxExtendedResponse TaxReport(PurchaseTaxExtendedRequest request)
        {
            // The as cast yields null when the call returns nothing or a different response type.
            // That case is replaced by a populated null response, so callers read Success without
            // a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.PurchaseTaxReport(request)) as PurchaseTaxExtendedResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<PurchaseTaxExtendedResponse>();
            }
            return response;
        }

        #endregion
    }
}
