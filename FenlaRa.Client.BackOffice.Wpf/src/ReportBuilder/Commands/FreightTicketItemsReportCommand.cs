/*
 * Builds the freight ticket items report as a SQLite database, either straight from a data source
 * the caller supplied or from paged calls to the back-office service. Execute makes two paging
 * passes, one for unit data and one with shipment freight requested. Each pass fetches a first
 * page with the record count to size the rest, then loads the remaining pages in parallel. The
 * collected rows are gathered into the response from the latest first-page call. That response
 * gets the report parameters attached and is handed to SqLiteHelper.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;


namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class FreightTicketItemsReportCommand : BaseReportCommand, IReportCommand<GetFreightTicketItemsExtendedResponse>
    {
        private const string NAME = "FreightTicketItemsExtended";
        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            // A supplied data source skips every service call, and the database is generated from
            // it directly; Success and DatabasePath are set only when generation succeeds.
            if (Args.HasDataSource)
            {
                var responses = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (responses.Success)
                {
                    response.Success = true;
                    response.DatabasePath = responses.DatabasePath;
                }

                return response;
            }
            int take = 5000;
            //Since item has to be carried over we need to use the totals from the first call.
            var result = GetReportInformation(1, take, true);
            // Ceiling division gives the number of pages: 12001 records with take 5000 gives 2
            // plus 1 for the remainder, so 3 pages; 10000 records gives exactly 2; 0 records gives
            // 0, so the range below is empty and no page calls are made.
            int iterations = ((result.RecordCount % take) == 0)
                ? result.RecordCount / take
                : result.RecordCount / take + 1;
            var range = Enumerable.Range(1, iterations);
            var freightTicketItemsExtendedResponses = new ConcurrentBag<GetFreightTicketItemsExtendedResponse>();
            // Pages are fetched concurrently into a ConcurrentBag, which accepts adds from several
            // threads but keeps no order, so rows may be appended in any page order.
            Parallel.ForEach(range, (p) =>
                {
                    freightTicketItemsExtendedResponses.Add(GetReportInformation(p, take, false));
                }
            );
            //More data Units
            result.FreightTicketItemInformationList.Collection
                .AddRange(freightTicketItemsExtendedResponses.SelectMany(x => x.FreightTicketItemInformationList.Collection));
            // The second pass asks the service for shipment freight and replaces result, so the
            // collection that is finally saved belongs to this response.
            result = GetReportInformation(1, take, true, true);
            iterations = ((result.RecordCount % take) == 0)
                ? result.RecordCount / take
                : result.RecordCount / take + 1;
            range = Enumerable.Range(1, iterations);
            Parallel.ForEach(range, (p) =>
                {
                    freightTicketItemsExtendedResponses.Add(GetReportInformation(p, take, false, true));
                }
            );
            //More data Freight
            result.FreightTicketItemInformationList.Collection
                .AddRange(freightTicketItemsExtendedResponses.SelectMany(x => x.FreightTicketItemInformationList.Collection));
            // The null check guards only the final save; a failed service call reaches here as the
            // substituted response from FreightTicketItemsReport, not as null.
            if ((result != null) && result.Success)
            {
                var command = result;
                command.FreightTicketItemInformationList.ReportParameterCollection = Args.ReportParameterInformationList;
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, command.FreightTicketItemInformationList.Collection);
                // The database is keyed by CommandName, which is the NAME constant.
                var responses = SqLiteHelper.GenerateDatabase(CommandName, command);
                if (responses.Success)
                {
                    response.Success = true;
                    response.DatabasePath = responses.DatabasePath;
                }
            }
            return response;
        }

        /// <summary>
        /// Hides the base member with new, so callers see NAME only through this type or the
        /// interface.
        /// </summary>
        public new string CommandName
        {
            get { return NAME; }
        }
        public Type CommandType
        {
            get { return null; }
        }
        public ReportArgs Args { get; set; }
        /// <summary>
        /// Factory used to produce a fresh command per run, each carrying its own Args.
        /// </summary>
        public new ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new FreightTicketItemsReportCommand()
            {
                Args = args
            };
        }
        /// <summary>
        /// Unpaged variant: sends only the parameters, leaving the paging fields of the request
        /// unset.
        /// </summary>
        public GetFreightTicketItemsExtendedResponse GetReportInformation()
        {
            var request = new GetFreightTicketItemsExtendedRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
            };
            return FreightTicketItemsReport(request);
        }
        /// <summary>
        /// Each request gets its own parameter list from Clone().ToList(), so the parallel page
        /// calls never share one list instance.
        /// </summary>
        public GetFreightTicketItemsExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount, bool getShipmentFreight = false)
        {
            var request = new GetFreightTicketItemsExtendedRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                CurrentPage = currentPage,
                Take = take,
                GetRecordCount = getRecordCount,
                GetShipmentFreight = getShipmentFreight
            };
            return FreightTicketItemsReport(request);
        }
        /// <summary>
        /// The "as" cast yields null if the service returns null or another response type; in that
        /// case PopulateNullResponse supplies the object that is returned instead.
        /// </summary>
        private static GetFreightTicketItemsExtendedResponse FreightTicketItemsReport(GetFreightTicketItemsExtendedRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.GetFreightTicketItems(request)) as GetFreightTicketItemsExtendedResponse;
            if (response == null)
            {
                response = Classes.ServiceHelper.PopulateNullResponse<GetFreightTicketItemsExtendedResponse>();
            }
            return response;
        }
    }
}
