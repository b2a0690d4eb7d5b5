/*
 * Builds a SQLite database for the commodity special prices report and returns its path in a
 * ReportResponse. Execute either passes a data source already held in Args directly to
 * SqLiteHelper, or fetches the report from the back-office service through GetReportInformation
 * and CommoditySpecialPriceReport. In the service path it attaches the parameter list to the reply
 * and runs CsvHelper on it before building the database. Args must be assigned first, usually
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
    internal class CommoditySpecialPriceCommand : BaseReportCommand, IReportCommand<CommoditySpecialPriceReportResponse>
    {
        /// <summary>
        /// Used as CommandName and as the name given to SqLiteHelper.GenerateDatabase in both
        /// branches of Execute.
        /// </summary>
        private const string NAME = "CommoditySpecialPrices";

        private static CommoditySpecialPriceReportResponse CommoditySpecialPriceReport(CommoditySpecialPriceReportRequest request)
        {
            // Because of the 'as' cast, a reply of an unexpected type becomes null and takes the
            // same path as no reply.
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.CommoditySpecialPriceReport(request)) as CommoditySpecialPriceReportResponse;

            // PopulateNullResponse stands in for a null reply, so GetReportInformation does not
            // hand its caller a null.
            return response ?? ServiceHelper.PopulateNullResponse<CommoditySpecialPriceReportResponse>();
        }

        public CommoditySpecialPriceReportResponse GetReportInformation()
        {
            var request = new CommoditySpecialPriceReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            };

            return CommoditySpecialPriceReport(request);
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            // A data source in Args skips the service call completely.
            if (Args.HasDataSource)
            {
                // Declared dynamic, so Success and DatabasePath are only looked up at run time.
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
                // A null or failed reply, or an unsuccessful database build, never sets Success to
                // true and leaves DatabasePath unset.
                if ((reportResponse != null) && reportResponse.Success)
                {
                    CommoditySpecialPriceReportResponse typedReportResponse = reportResponse;
                    // The caller's parameter list is put back on the report before CsvHelper and
                    // the database build, so both work with the same parameters as the request.
                    typedReportResponse.CommoditySpecialPrice.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                        typedReportResponse.CommoditySpecialPrice.Collection);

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
        /// Creates a separate command carrying args, leaving this instance's Args as it was.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new CommoditySpecialPriceCommand
            {
                Args = args
            };
        }
    }
}
