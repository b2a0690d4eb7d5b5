/*
 * Builds the alpha customer report database along one of two paths. When Args already carries a
 * data source, Execute passes it straight to SqLiteHelper.GenerateDatabase and makes no service
 * call. Otherwise it fetches the report from the back-office service using the parameters from
 * Args, attaches those parameters to the returned collection, runs the CSV parameter handling and
 * generates the database from that response. In both cases Success and DatabasePath are set only
 * when database generation succeeds. Args must be assigned, as MakeCommand does, before Execute
 * runs.
 */
using System;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class AlphaCustomerCommand:BaseReportCommand, IReportCommand<GetAlphaCustomerReportResponse>
    {

        public string CommandName
        {
            get
            {
                return NAME;
            }
        }
        public Type CommandType
        {
            get
            {
                return typeof(AlphaCustomerCommand);
            }
        }
        public Args.ReportArgs Args { get; set; }
        public ICommand<ReportResponse> MakeCommand(Args.ReportArgs args)
        {
            return new AlphaCustomerCommand { Args = args};
        }

        private const string NAME = "AlphaCustomerExtended";

        private static GetAlphaCustomerReportResponse GetAlphaCustomerReport(GetAlphaCustomerReportRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetAlphaCustomer(request)) as GetAlphaCustomerReportResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetAlphaCustomerReportResponse>();
        }

        public GetAlphaCustomerReportResponse GetReportInformation()
        {
            // ToList gives the request its own list object rather than the one held in Args, which
            // Execute later assigns to the response's parameter collection.
            var request = new GetAlphaCustomerReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
            };
            var response = GetAlphaCustomerReport(request);
            return response;
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            if (Args.HasDataSource)
            {
                // The result is typed dynamic, so Success and DatabasePath are looked up at run
                // time, and a returned object lacking either member throws when it is read instead
                // of failing to compile.
                dynamic databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (databaseResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = databaseResponse.DatabasePath;
                }
            }
            else
            {
                var alphaCustomerResponse = GetReportInformation();
                if (alphaCustomerResponse != null && (alphaCustomerResponse.Success))
                {
                    var result = alphaCustomerResponse;

                    result.AlphaCustomer.ReportParameterCollection = Args.ReportParameterInformationList;

                    // This runs after the parameter collection is attached and before
                    // GenerateDatabase, so the database is built from the collection as this call
                    // leaves it.
                    CsvHelper.HandleParameterIfExists<AlphaCustomerReportInformation>(Args.ReportParameterInformationList, result.AlphaCustomer.Collection);
                    var insertResponse = SqLiteHelper.GenerateDatabase(CommandName, result);

                    if (insertResponse.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = insertResponse.DatabasePath;
                    }
                }
            }
            return response;
        }
    }
}
