/*
 * Builds the customer settlements report as a SQLite database and returns the database path in a
 * ReportResponse. Execute takes one of two routes. If Args already holds a data source, that data
 * goes straight to SqLiteHelper. Otherwise GetReportInformation copies the parameters into a
 * request and asks the back-office service for the report by date. The returned model then gets
 * the parameter list, goes through CsvHelper, and is turned into the database. Args must be set
 * first, as MakeCommand does, before Execute runs.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    using System;
    using System.Linq;
    using Args;
    using Base;
    using Classes;
    using Helpers;
    using FenlaRa.Client.Helpers.Extensions;
    using Interfaces;
    using Microsoft.CSharp;
    using Response;
    using FenlaRa.Service.Contracts.BackOffice;

    internal class CustomerSettlementsCommand : BaseReportCommand, IReportCommand<GetCustomerSettlementReportResponse>
    {
        #region Fields

        /// <summary>
        /// CommandName returns this name, and both routes in Execute pass it to
        /// SqLiteHelper.GenerateDatabase.
        /// </summary>
        private const string NAME = "CustomerSettlementsExtended";

        #endregion

        #region Methods

        private static GetCustomerSettlementReportResponse CustomerSettlementsReport(
       GetCustomerSettlementReportRequest request)
        {
            try
            {
                // The as cast yields null when the service result is missing or of another type.
                // Both cases are sent to PopulateNullResponse below.
                var response = new ServiceHelper()
                    .Call<IBackOfficeService>(service => service.CustomerSettlementReportbyDate(request),
                        false) as GetCustomerSettlementReportResponse;
                if (response == null)
                    return ServiceHelper.PopulateNullResponse<GetCustomerSettlementReportResponse>();
                return response;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        public GetCustomerSettlementReportResponse GetReportInformation()
        {
            try
            {
                var customerSettlementReportRequest = new GetCustomerSettlementReportRequest();
                // ToList builds a new list from the cloned parameters, so the request does not
                // hold the Args list instance itself.
                customerSettlementReportRequest.Parameters =
                    this.Args.ReportParameterInformationList.Clone().ToList();
                return CustomerSettlementsReport(customerSettlementReportRequest);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            try
            {
                // A supplied data source skips the service call and the CSV step completely.
                if (Args.HasDataSource)
                {
                    // The result is typed dynamic, so Success and DatabasePath are resolved at run
                    // time.
                    dynamic sqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                    if (sqLiteDatabaseResponse.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = sqLiteDatabaseResponse.DatabasePath;
                    }
                    return response;
                }
                else
                {
                    var customerSettlementsReportResponse = GetReportInformation();
                    // If the service response is missing or failed, the new ReportResponse is
                    // returned with Success and DatabasePath left as constructed.
                    if (customerSettlementsReportResponse == null ||
                        !customerSettlementsReportResponse.Success) return response;
                    var model = customerSettlementsReportResponse;
                    // The model gets the Args list itself, not the copy that was sent in the
                    // request.
                    model.CustomerSettlementsReport.ReportParameterCollection =
                        Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                        model.CustomerSettlementsReport.Collection);
                    var sqLiteDbResponse =
                        SqLiteHelper.GenerateDatabase(CommandName, model);
                    // Success is set only once the database has actually been generated.
                    if (!sqLiteDbResponse.Success) return response;
                    response.Success = true;
                    response.DatabasePath = sqLiteDbResponse.DatabasePath;

                    return response;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Properties

        public string CommandName => NAME;

        public Type CommandType
        {
            get { return GetType(); }
        }

        public ReportArgs Args { get; set; }

        #endregion

        #region Method calls From the ways to execute interfaces

        /// <summary>
        /// Creates a separate command bound to the given args and leaves this instance's Args
        /// unchanged.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new CustomerSettlementsCommand { Args = args };
        }

        #endregion

    }
}
