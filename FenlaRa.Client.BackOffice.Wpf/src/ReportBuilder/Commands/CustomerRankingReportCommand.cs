/*
 * Builds the customer ranking report as a SQLite database. Execute either passes an already
 * supplied data source straight to SqLiteHelper, or fetches ranking data from the back-office
 * service through GetReportInformation. In that second case it attaches the report parameters,
 * hands the collection to CsvHelper and then generates the database. MakeCommand creates instances
 * with their ReportArgs, which must be set before Execute or GetReportInformation, since both read
 * Args.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice.Information.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class CustomerRankingReportCommand : BaseReportCommand, IReportCommand<GetCustomerRankingReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        private const string NAME = "CustomerRankingExtended";

        /// <summary>
        /// The as-cast yields null both when the service returns nothing and when it returns
        /// another type; either way a placeholder response from PopulateNullResponse is returned
        /// instead.
        /// </summary>
        private static GetCustomerRankingReportResponse CustomerRankingReport(GetCustomerRankingReportRequest request)
        {
            var response = new Classes.ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(service => service.CustomerRanking(request)) as GetCustomerRankingReportResponse;

            if (response == null)
            {
                response = Classes.ServiceHelper.PopulateNullResponse<GetCustomerRankingReportResponse>();
            }

            return response;
        }

        public GetCustomerRankingReportResponse GetReportInformation()
        {
            // ToList gives the request its own list, built from a clone of the parameters, so the
            // request does not hold Args' list instance.
            return CustomerRankingReport(new GetCustomerRankingReportRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            // Success and DatabasePath are set only when a database is generated; a failed service
            // call or failed generation returns this object as constructed.
            ReportResponse returnValue = new ReportResponse();

            if (Args.HasDataSource)
            {
                // The result is read through dynamic, so Success and DatabasePath are resolved at
                // runtime.
                dynamic generateSqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (generateSqLiteDatabaseResponse.Success)
                {
                    returnValue.Success = true;
                    returnValue.DatabasePath = generateSqLiteDatabaseResponse.DatabasePath;
                }
            }
            else
            {
                GetCustomerRankingReportResponse response = GetReportInformation();

                if (response != null && response.Success)
                {
                    var dataSource = response;
                    // Args' own parameter list, not a copy, is attached to the ranking data before
                    // it is written to the database.
                    dataSource.CustomerRanking.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists<CustomerRankingReportInformation>(Args.ReportParameterInformationList, dataSource.CustomerRanking.Collection);
                    GenerateSqLiteDatabaseResponse generateSqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase(CommandName, dataSource);

                    if (generateSqLiteDatabaseResponse.Success)
                    {
                        returnValue.Success = true;
                        returnValue.DatabasePath = generateSqLiteDatabaseResponse.DatabasePath;
                    }
                }
            }

            return returnValue;
        }

        public string CommandName
        {
            get
            {
                return NAME;
            }
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            // Returns a fresh command carrying args and leaves this instance's Args unchanged.
            return new CustomerRankingReportCommand { Args = args };
        }
    }
}
