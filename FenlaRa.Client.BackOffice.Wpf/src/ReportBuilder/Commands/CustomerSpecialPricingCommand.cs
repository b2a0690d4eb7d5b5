/*
 * Builds the customer special pricing report as a SQLite database file and returns that file's
 * path. Execute takes one of two routes. When Args already carries a data source, it builds the
 * database straight from it. Otherwise it calls the back-office service with the report
 * parameters, attaches those parameters to the returned report, hands them to CsvHelper along with
 * the report rows, and then builds the database from the whole response. Every route reads Args,
 * so Args must be set first, normally through MakeCommand.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class CustomerSpecialPricingCommand : BaseReportCommand, IReportCommand<GetCustomerSpecialPricingReportResponse>
    {
        /// <summary>
        /// Returned by CommandName and passed to SqLiteHelper on both database routes.
        /// </summary>
        private const string NAME = "CustomerSpecialPricingExtended";

        private static GetCustomerSpecialPricingReportResponse CustomerSpecialPriceReport(
            GetCustomerSpecialPricingReportRequest request)
        {
            // The "as" cast gives null when the call returns null or an object of another type.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.CustomerSpecialPriceReport(request),
                    false) as GetCustomerSpecialPricingReportResponse;

            // A null result is swapped for PopulateNullResponse's object, so callers get an object
            // rather than null.
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCustomerSpecialPricingReportResponse>();
            }

            return response;
        }

        /// <summary>
        /// Builds the request from Args.ReportParameterInformationList after running it through
        /// Clone(), so Args must not be null here.
        /// </summary>
        public GetCustomerSpecialPricingReportResponse GetReportInformation()
        {
            return CustomerSpecialPriceReport(new GetCustomerSpecialPricingReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            // Stays unsuccessful with no DatabasePath unless a database is actually generated.
            var reportResponse = new ReportResponse();

            if (Args.HasDataSource)
            {
                var databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (databaseResponse.Success)
                {
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = databaseResponse.DatabasePath;
                }
            }
            else
            {
                var serviceResponse = GetReportInformation();
                // A null or unsuccessful service result skips database generation and returns the
                // default response.
                if (serviceResponse != null && serviceResponse.Success)
                {
                    var outerResponse = serviceResponse;
                    // Attaches the caller's parameter list itself, not the clone that was sent, to
                    // the report so it travels into the database.
                    outerResponse.CustomerSpecialPriceReport.ReportParameterCollection = Args.ReportParameterInformationList;

                    // Runs before GenerateDatabase so any change it makes to the collection
                    // reaches the database.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, 
                        outerResponse.CustomerSpecialPriceReport.Collection);

                    var databaseResponse =
                        SqLiteHelper.GenerateDatabase<GetCustomerSpecialPricingReportResponse>(CommandName, outerResponse);

                    if (databaseResponse.Success)
                    {
                        reportResponse.Success = true;
                        reportResponse.DatabasePath = databaseResponse.DatabasePath;
                    }
                }
            }

            return reportResponse;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            // Always throws, so callers must not read this property.
            get { throw new NotSupportedException(); }
        }

        public ReportArgs Args { get; set; }
        /// <summary>
        /// Returns a new command bound to args and leaves this instance's Args untouched.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new CustomerSpecialPricingCommand
            {
                Args = args
            };
        }
    }
}
