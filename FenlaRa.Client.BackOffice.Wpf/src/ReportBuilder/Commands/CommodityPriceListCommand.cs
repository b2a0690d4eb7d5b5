/*
 * Builds a SQLite database for the commodity price list report and returns its path in a
 * ReportResponse. Execute either hands a data source already carried in Args straight to
 * SqLiteHelper, or calls the back-office service through GetReportInformation and
 * CommodityPriceListReport. In the service path it attaches the parameter list to the reply and
 * lets CsvHelper handle it before generating the database. Args must be set first, normally
 * through MakeCommand.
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
    internal class CommodityPriceListCommand : BaseReportCommand, IReportCommand<GetCommodityPriceListReportResponse>
    {
        /// <summary>
        /// Returned by CommandName and passed to SqLiteHelper.GenerateDatabase in both branches of
        /// Execute.
        /// </summary>
        private const string NAME = "CommodityPriceListExtended";

        private static GetCommodityPriceListReportResponse CommodityPriceListReport(GetCommodityPriceListReportRequest request)
        {
            // The 'as' cast turns a reply of any other type into null, which is then handled the
            // same way as a missing reply.
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.CommodityPriceListReport(request)) as GetCommodityPriceListReportResponse;

            // A null reply is replaced by ServiceHelper.PopulateNullResponse, so
            // GetReportInformation hands an object back to its caller rather than null.
            return response ?? ServiceHelper.PopulateNullResponse<GetCommodityPriceListReportResponse>();
        }


        public GetCommodityPriceListReportResponse GetReportInformation()
        {
            var request = new GetCommodityPriceListReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            };

            return CommodityPriceListReport(request);
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            // With a data source already present, the service is not called at all.
            if (Args.HasDataSource)
            {
                // The result is dynamic, so Success and DatabasePath are resolved at run time and
                // a missing member fails only when it is read.
                dynamic sqLiteResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (sqLiteResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = sqLiteResponse.DatabasePath;
                }
            }
            else
            {
                var reportResponse = GetReportInformation();
                // A null or unsuccessful reply, or a failed database build below, never sets
                // Success to true and leaves DatabasePath unassigned.
                if ((reportResponse != null) && reportResponse.Success)
                {
                    GetCommodityPriceListReportResponse typedReportResponse = reportResponse;
                    // The report gets the same parameter list that the request was built from, and
                    // this happens before the CSV handling and database build that use the report.
                    typedReportResponse.CommodityPriceListReport.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                        typedReportResponse.CommodityPriceListReport.Collection);

                    var sqLiteResponse = SqLiteHelper.GenerateDatabase(CommandName, typedReportResponse);
                    if (sqLiteResponse.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = sqLiteResponse.DatabasePath;                        
                    }
                }                
            }

            return response;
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
        /// Returns a fresh command bound to args and leaves this instance's Args unchanged.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new CommodityPriceListCommand
            {
                Args = args
            };
        }
    }
}
