/*
 * Builds the purchase scale-weight overrides report as a SQLite database and returns its path in a
 * ReportResponse. Execute always asks the back-office service through GetReportInformation and
 * puts Args' parameter list on the returned report. It then hands the parameters and rows to
 * CsvHelper and passes the report with CommandName to SqLiteHelper. Args must be set, normally
 * through MakeCommand, before Execute or GetReportInformation runs.
 */
using System;
using System.Linq;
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
    public class PurchaseScaleWeightOverridesCommand : BaseReportCommand, IReportCommand<GetPurchaseScaleWeightOverridesReportResponse>
    {
        private const string NAME = "PurchaseScaleWeightOverridesExtended";

        private static GetPurchaseScaleWeightOverridesReportResponse PurchaseScaleWeightOverridesReport(GetPurchaseScaleWeightOverridesReportRequest request)
        {
            var helper = new ServiceHelper();
            // The as cast turns a reply of any other type into null, so a null reply and a
            // mismatched one both fall back to PopulateNullResponse.
            var result = helper.Call<IBackOfficeService>(service => service.OverridesPurchaseScaleWeight(request)) as GetPurchaseScaleWeightOverridesReportResponse ??
                         ServiceHelper.PopulateNullResponse<GetPurchaseScaleWeightOverridesReportResponse>();

            return result;
        }

        public GetPurchaseScaleWeightOverridesReportResponse GetReportInformation()
        {
            // The request gets a new list from Clone().ToList(), so the service call never holds
            // Args' own list object.
            return PurchaseScaleWeightOverridesReport(new GetPurchaseScaleWeightOverridesReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            var returnResult = new ReportResponse();
            // Unlike PurchasePriceOverridesCommand, this command never checks Args.DataSource and
            // always calls the service.
            var reportResponse = GetReportInformation();

            if (reportResponse != null && reportResponse.Success)
            {
                reportResponse.OverridesPurchaseScaleWeightReport.ReportParameterCollection = Args.ReportParameterInformationList;
                // This runs before GenerateDatabase so that any change it makes to the collection
                // reaches the database.
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                    reportResponse.OverridesPurchaseScaleWeightReport.Collection);

                var sqLiteDb = SqLiteHelper.GenerateDatabase(CommandName, reportResponse);

                if (sqLiteDb.Success)
                {
                    returnResult.Success = true;
                    returnResult.DatabasePath = sqLiteDb.DatabasePath;
                }
            }

            // If the service reply or the database generation fails, the new ReportResponse comes
            // back without Success or DatabasePath having been set.
            return returnResult;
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
            // Each call yields a fresh command bound to the given args and leaves this instance
            // untouched.
            return new PurchaseScaleWeightOverridesCommand { Args = args };
        }
    }
}
