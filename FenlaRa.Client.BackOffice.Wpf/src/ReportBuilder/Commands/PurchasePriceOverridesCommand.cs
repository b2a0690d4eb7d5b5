/*
 * Builds the purchase-price overrides report as a SQLite database and returns the database path in
 * a ReportResponse. Execute takes one of two routes. If Args has a data source, that data goes
 * straight into the database. Otherwise it asks the back-office service through
 * GetReportInformation, attaches the parameters to the reply and writes that reply instead. Args
 * must be set, normally through MakeCommand, before Execute or GetReportInformation runs.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using System;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class PurchasePriceOverridesCommand : BaseReportCommand, IReportCommand<GetPurchasePriceOverridesReportResponse>
    {
        private const string NAME = "PurchasePriceOverridesExtended";

        private static GetPurchasePriceOverridesReportResponse PurchasePriceOverridesReport(GetPurchasePriceOverridesReportRequest request)
        {
            var helper = new ServiceHelper();
            // The as cast turns a reply of any other type into null, so a null reply and a
            // mismatched one both fall back to PopulateNullResponse.
            var result = helper.Call<IBackOfficeService>(service => service.OverridesPurchasePriceReport(request)) as GetPurchasePriceOverridesReportResponse ??
                         ServiceHelper.PopulateNullResponse<GetPurchasePriceOverridesReportResponse>();

            return result;
        }

        public GetPurchasePriceOverridesReportResponse GetReportInformation()
        {
            // The request gets a new list from Clone().ToList(), so the service call never holds
            // Args' own list object.
            return PurchasePriceOverridesReport(new GetPurchasePriceOverridesReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            var returnResult = new ReportResponse();

            // When a data source is already supplied, the service is not called at all.
            if (Args.HasDataSource)
            {
                var sqLiteDb = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (sqLiteDb.Success)
                {
                    returnResult.Success = true;
                    returnResult.DatabasePath = sqLiteDb.DatabasePath;
                }
            }
            else
            {
                var reportResponse = GetReportInformation();

                if (reportResponse != null && reportResponse.Success)
                {
                    // The report carries Args' own parameter list, not the cloned one that was
                    // sent in the request.
                    reportResponse.OverridesPurchasePriceReport.ReportParameterCollection = Args.ReportParameterInformationList;
                    // This runs before GenerateDatabase so that any change it makes to the
                    // collection reaches the database.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                        reportResponse.OverridesPurchasePriceReport.Collection);

                    var sqLiteDb = SqLiteHelper.GenerateDatabase(CommandName, reportResponse);

                    if (sqLiteDb.Success)
                    {
                        returnResult.Success = true;
                        returnResult.DatabasePath = sqLiteDb.DatabasePath;
                    }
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
            return new PurchasePriceOverridesCommand { Args = args };
        }
    }
}
