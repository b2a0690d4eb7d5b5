/*
 * Produces the database file a report is rendered from. MakeCommand returns a new command that
 * carries the given arguments. Execute then takes one of two paths. If the arguments hold a data
 * source, that data goes straight to SqLiteHelper. Otherwise the report is fetched from the
 * back-office service, the parameters and CSV handling are applied to the result, and the result
 * goes to SqLiteHelper. In both paths the response is marked successful, with a database path,
 * only when the database step succeeds.
 */
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    /// <summary>
    /// Report command for the customer business relationship list, from a supplied data source or
    /// from the back-office service.
    /// </summary>
    class CustomerBusinessRelationshipCommand : BaseReportCommand, IReportCommand<GetCustomerBusinessRelationshipReportResponse>
    {
        /// <summary>
        /// Passed to SqLiteHelper.GenerateDatabase together with the data in both paths of Execute.
        /// </summary>
        private const string NAME = "CustomerBusinessRelationshipExtended";

        public string CommandName
        {
            get { return NAME; }
        }

        public Args.ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(Args.ReportArgs args)
        {
            // Execute and GetReportInformation read Args, so they must run on a command whose Args
            // is set, such as the one returned here.
            return new CustomerBusinessRelationshipCommand { Args = args };
        }

        private static GetCustomerBusinessRelationshipReportResponse GetCustomerBusinessRelationshipReport(GetCustomerBusinessRelationshipReportRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerBusinessRelationshipReport(request)) as GetCustomerBusinessRelationshipReportResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetCustomerBusinessRelationshipReportResponse>();
        }

        public GetCustomerBusinessRelationshipReportResponse GetReportInformation()
        {
            return GetCustomerBusinessRelationshipReport(new GetCustomerBusinessRelationshipReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            if (Args.HasDataSource)
            {
                // On this path the service is never called. If the database step fails, the
                // response keeps Success false and has no path.
                dynamic databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (databaseResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = databaseResponse.DatabasePath;
                }
                return response;
            }

            var result = GetReportInformation();
            // A missing or failed service result stops here, and the response goes back as it was
            // constructed, with no database.
            if (result == null || !result.Success) return response;

            // The parameters are attached to the result, so they are part of what GenerateDatabase
            // receives.
            result.GetCustomerBusinessRelationshipReport.ReportParameterCollection = Args.ReportParameterInformationList;
            CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, result.GetCustomerBusinessRelationshipReport.Collection);
            // GenerateDatabase receives the whole response object, not just its Collection.
            var insertResponse = SqLiteHelper.GenerateDatabase(CommandName, result);
            if (insertResponse.Success)
            {
                response.Success = true;
                response.DatabasePath = insertResponse.DatabasePath;
            }
            return response;
        }
    }
}
