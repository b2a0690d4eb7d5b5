/*
 * Builds a report database for the shipment scale weight override report. Execute either passes a
 * caller-supplied data source straight to SqLiteHelper.GenerateDatabase or, when Args has none,
 * fetches the report from the back-office service through GetReportInformation and builds the
 * database from that response. Args must be set before Execute or GetReportInformation runs, and
 * MakeCommand returns a new instance with Args already set.
 */
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class ShipmentScaleOverrideCommand : BaseReportCommand, IReportCommand<GetSalesScaleWeightOverridesReportResponse>
    {
        private const string NAME = "ShipmentScaleOverrideExtended";

        private static GetSalesScaleWeightOverridesReportResponse ShipmentScaleOverrideReport(GetSalesScaleWeightOverridesReportRequest request)
        {
            // The as cast gives null when the call returns null or another response type, and
            // either case is replaced by the object from PopulateNullResponse.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.OverridesSalesScaleWeight(request)) as GetSalesScaleWeightOverridesReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetSalesScaleWeightOverridesReportResponse>();
            return response;
        }

        public GetSalesScaleWeightOverridesReportResponse GetReportInformation()
        {
            // The request gets a new list built from Clone(), not the args list itself.
            return ShipmentScaleOverrideReport(new GetSalesScaleWeightOverridesReportRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            // When a data source is present, the service is not called at all.
            if (Args.HasDataSource)
            {
                var result = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
                }
            }
            else
            {
                var item = GetReportInformation();
                // If the fetch fails, the response is returned without Success or DatabasePath
                // set.
                if (item != null && item.Success)
                {
                    // Attaches the caller's own parameter list to the report items, not the copy
                    // sent with the request.
                    item.ReportItems.ReportParameterCollection = Args.ReportParameterInformationList;
                    // This runs before GenerateDatabase, so whatever it does to the collection is
                    // in place when the database is built.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, item.ReportItems.Collection);
                    var result = SqLiteHelper.GenerateDatabase(CommandName, item);
                    if (result.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = result.DatabasePath;
                    }
                }  
            }
            return response;

        }

        public string CommandName
        {
            get { return NAME; }
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ShipmentScaleOverrideCommand() { Args = args };
        }
    }
}
