/*
 * Produces the comparative periodic totals report as a SQLite database and returns its path. When
 * the args carry a data source, that source goes straight to SqLiteHelper. Otherwise the rows come
 * from the back-office service in pages of 5000. The first call also asks for the total record
 * count, and the page count follows from it. The pages are then fetched in parallel and their rows
 * appended to the first response, and only then are the parameters attached and the database
 * built.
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
    internal class ComparativePeriodicTotalsCommand : BaseReportCommand, IReportCommand<GetComparativePeriodicTotalsExtendedResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        private const string NAME = "ComparativePeriodicTotalsExtended";
        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            if (Args.HasDataSource)
            {
                // The helper's result is dynamic, so Success and DatabasePath are resolved at run
                // time rather than checked by the compiler.
                dynamic sqLiteResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (sqLiteResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = sqLiteResponse.DatabasePath;
                }
            }
            else
            {
                const int take = 5000;
                var initialResponse = GetReportInformation(1, take, true);

                // Ceiling division. 12001 records give divided 2 with remainder 2001, so 3 pages.
                // 10000 records give exactly 2 pages. 0 records give 0 pages, so the range is
                // empty and no parallel calls are made.
                var divided = (initialResponse.RecordCount) / take;
                var recordCount = ((initialResponse.RecordCount) % take) == 0 ? divided : divided + 1;

                var indices = Enumerable.Range(1, recordCount);
                var bag = new ConcurrentBag<GetComparativePeriodicTotalsExtendedResponse>();

                // ConcurrentBag lets the parallel calls add results without a lock, but
                // enumerating it does not follow page order, so the merged rows are not in page
                // order.
                Parallel.ForEach(indices, i => bag.Add(GetReportInformation(i, take, false)));

                initialResponse.PeriodicTotals.Collection.AddRange(bag.SelectMany(x => x.PeriodicTotals.Collection));

                if (initialResponse != null && initialResponse.Success)
                {
                    var outputResponse = initialResponse;
                    // The parameters and HandleParameterIfExists are applied only after the merge,
                    // so they act on the rows from every page.
                    outputResponse.PeriodicTotals.ReportParameterCollection = Args.ReportParameterInformationList;
                    Args.ReportParameterInformationList.HandleParameterIfExists(outputResponse.PeriodicTotals.Collection);
                    var result = SqLiteHelper.GenerateDatabase(this.CommandName, outputResponse);

                    if (result.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = result.DatabasePath;
                    }
                }
            }
            return response;
        }

        public string CommandName { get { return NAME; } }
        public ReportArgs Args { get; set; }
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ComparativePeriodicTotalsCommand { Args = args };
        }

        #region Clients

        /// <summary>
        /// Returns an empty response without calling the service; Execute uses the paged overload
        /// instead.
        /// </summary>
        public GetComparativePeriodicTotalsExtendedResponse GetReportInformation()
        {
            return new GetComparativePeriodicTotalsExtendedResponse();
        }

        /// <summary>
        /// Builds one page request: the args' parameter list after Clone and ToList, the page
        /// number counted from 1, the page size, and whether the service should also return the
        /// total record count.
        /// </summary>
        public GetComparativePeriodicTotalsExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
        {
            var request = new GetComparativePeriodicTotalsExtendedRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                CurrentPage = currentPage,
                Take = take,
                GetRecordCount = getRecordCount
            };
            return ComparativePeriodicTotalsReport(request);
        }

        /// <summary>
        /// The service result is cast with as, so a null or differently typed result becomes null
        /// and is replaced with the response that ServiceHelper.PopulateNullResponse builds for
        /// this type.
        /// </summary>
        private static GetComparativePeriodicTotalsExtendedResponse ComparativePeriodicTotalsReport(GetComparativePeriodicTotalsExtendedRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.PeriodicTotals(request)) as GetComparativePeriodicTotalsExtendedResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetComparativePeriodicTotalsExtendedResponse>();
            }
            return response;
        }

        #endregion Clients
    }
}
