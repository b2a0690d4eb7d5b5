/*
 * Builds the customer short list report as a SQLite database and returns the database path in a
 * ReportResponse. Execute works the same way as the settlements command. A data source already in
 * Args is written to SQLite directly. Otherwise the parameters are copied into a request,
 * GetCustomerShortList is called on the back-office service, and the returned CustomerShortReport
 * gets the parameter list attached. That model then passes through
 * CsvHelper.HandleParameterIfExists before the database is generated. Callers normally get an
 * instance from MakeCommand, which sets Args, because every route reads Args.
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

    internal class CustomerShortListCommand : BaseReportCommand, IReportCommand<GetCustomerShortListReportResponse>
    {

        #region Fields

        private const string NAME = "CustomerShortListExtended";

        #endregion

        #region Methods

        /// <summary>
        ///     Requests the customer short list from the back office service.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetCustomerShortListReportResponse CustomerShortList(GetCustomerShortListReportRequest request)
        {
            try
            {
                // The as cast turns a missing or differently typed service result into null.
                // PopulateNullResponse then supplies the response in both cases.
                var response = new ServiceHelper()
                    .Call<IBackOfficeService>(service => service.GetCustomerShortList(request), false) as
                        GetCustomerShortListReportResponse;
                if (response == null)
                    return ServiceHelper.PopulateNullResponse<GetCustomerShortListReportResponse>();
                return response;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///     Gets the report information.
        /// </summary>
        public GetCustomerShortListReportResponse GetReportInformation()
        {
            try
            {
                var customerShortListReportRequest = new GetCustomerShortListReportRequest();
                // A new list built from the cloned parameters goes into the request, so the
                // request does not share the Args list instance.
                customerShortListReportRequest.Parameters =
                    Args.ReportParameterInformationList.Clone().ToList();
               return CustomerShortList(customerShortListReportRequest);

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
                // When the caller has supplied the data, the service is not called and no CSV
                // handling happens.
                if (Args.HasDataSource)
                {
                    // Dynamic binding means Success and DatabasePath are looked up only when this
                    // code runs.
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
                    var customerShortListReportResponse = GetReportInformation();
                    // A null or unsuccessful service response ends the command here. The
                    // ReportResponse is returned as constructed and carries no database path.
                    if (customerShortListReportResponse == null || !customerShortListReportResponse.Success)
                        return response;
                    var model = customerShortListReportResponse;
                    // The report model keeps the Args parameter list, not the copy placed in the
                    // request.
                    model.CustomerShortReport.ReportParameterCollection = Args.ReportParameterInformationList;
                    // This runs before GenerateDatabase, so whatever it does to the collection is
                    // what the database is built from.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                        model.CustomerShortReport.Collection);
                    var sqLiteDbResponse =
                        SqLiteHelper.GenerateDatabase(CommandName, model);
                    // A failed database generation also returns the untouched response.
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

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the name of the report.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        public string CommandName => NAME;

        /// <summary>
        ///     Gets the type of the command.
        /// </summary>
        /// <value>
        ///     The type of the command.
        /// </value>
        public Type CommandType
        {
            // Returns the runtime type of the instance.
            get { return GetType(); }
        }

        /// <summary>
        ///     Gets or sets the args.
        /// </summary>
        /// <value>
        ///     The args.
        /// </value>
        public ReportArgs Args { get; set; }

        #endregion

        #region Method calls From the ways to execute interfaces

        /// <summary>
        ///     Makes the command.
        /// </summary>
        /// <param name="args">The args.</param>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            // A new command is created for each set of args, so one instance can serve as a
            // factory while each product holds its own Args.
            return new CustomerShortListCommand { Args = args };
        }

        #endregion
    }
}
