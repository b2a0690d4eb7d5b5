/*
 * Builds the customer reward points report as a SQLite database. If Args already holds a data
 * source, Execute passes it straight to SqLiteHelper. Otherwise it requests reward data from the
 * back-office service via GetReportInformation, attaches the parameter list to ReportData, passes
 * ReportData.Collection to CsvHelper and generates the database from the response. Args must be
 * assigned, as MakeCommand does, before any method that reads it runs.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class CustomerRewardPointsCommand : BaseReportCommand, IReportCommand<CustomerRewardsReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        private const string NAME = "CustomerRewardPointsExtended";

        /// <summary>
        /// A service result that is null or not a CustomerRewardsReportResponse fails the as-cast
        /// and is replaced by the response from PopulateNullResponse.
        /// </summary>
        private static CustomerRewardsReportResponse CustomerRewardsReport(CustomerRewardsReportRequest request)
        {
            var response = new Classes.ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(service => service.CustomerRewardsReport(request)) as CustomerRewardsReportResponse;

            if (response == null)
            {
                response = Classes.ServiceHelper.PopulateNullResponse<CustomerRewardsReportResponse>();
            }

            return response;
        }

        public CustomerRewardsReportResponse GetReportInformation()
        {
            // The request gets a new list made from a clone of the parameters rather than Args'
            // own list instance.
            return CustomerRewardsReport(new CustomerRewardsReportRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            // This stays as constructed unless database generation reports success, in which case
            // Success and the generated DatabasePath are filled in.
            ReportResponse returnValue = new ReportResponse();

            if (Args.HasDataSource)
            {
                // Args.DataSource is used as given, and the result is accessed dynamically, with
                // its members bound at runtime.
                dynamic generateSqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (generateSqLiteDatabaseResponse.Success)
                {
                    returnValue.Success = true;
                    returnValue.DatabasePath = generateSqLiteDatabaseResponse.DatabasePath;
                }
            }
            else
            {
                CustomerRewardsReportResponse response = GetReportInformation();

                if (response != null && response.Success)
                {
                    var dataSource = response;
                    // The same parameter list held by Args is stored on the report data, so it
                    // goes into the database together with the rows.
                    dataSource.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists<CustomerRewardsReportInformation>(Args.ReportParameterInformationList, dataSource.ReportData.Collection);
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
            // Each call yields a new command bound to args.
            return new CustomerRewardPointsCommand { Args = args };
        }
    }
}
