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
    /// <summary>
    /// Command class that handles making the call to the BackOfficeService for the CustomerActivity report,
    /// generating the .csv and .sqlite database, and returning the database to the client (Wpf).
    /// </summary>
    class CustomerActivityReportCommand : BaseReportCommand, IReportCommand<CustomerActivityReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        /// <summary>
        /// This name is passed to SqLiteHelper.GenerateDatabase, so the generated database depends
        /// on it.
        /// </summary>
        private const string NAME = "CustomerActivity";

        /// <summary>
        /// Retrieves the report data from the service.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        static CustomerActivityReportResponse CustomerActivityReport(CustomerActivityReportRequest request)
        {
            // A non-matching reply type becomes null via "as" and is handled like a missing reply.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.CustomerActivity(request)) as CustomerActivityReportResponse;
            // Substitutes a placeholder so that callers never receive null.
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<CustomerActivityReportResponse>();
            return response;
        }

        /// <summary>
        /// Calls the BackOfficeService.CustomerActivity method with the built-up request.
        /// </summary>
        /// <returns></returns>
        public CustomerActivityReportResponse GetReportInformation()
        {
            // The clone keeps the user's parameter list unchanged by whatever happens to the
            // request.
            return CustomerActivityReport(new CustomerActivityReportRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        /// <summary>
        /// A supplied data source skips the service call. Otherwise the rows are fetched and the
        /// parameters applied. DatabasePath is set only when the database build reports success.
        /// </summary>
        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            if (Args.HasDataSource)
            {
                // This is a dynamic call, so the members of the result are resolved only at run
                // time.
                dynamic databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (databaseResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = databaseResponse.DatabasePath;
                }
            }
            else
            {
                var serviceResponse = GetReportInformation();
                if (serviceResponse != null && serviceResponse.Success)
                {
                    var dataObj = serviceResponse;
                    // This response holds its data in CustomerActivity rather than ReportData, so
                    // the parameters and CSV handling target that member.
                    dataObj.CustomerActivity.ReportParameterCollection = Args.ReportParameterInformationList;
                    // Runs before GenerateDatabase so that the parameter handling is reflected in
                    // the database built from dataObj.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, dataObj.CustomerActivity.Collection);
                    var generateSqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase(CommandName, dataObj);
                    if (generateSqLiteDatabaseResponse.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = generateSqLiteDatabaseResponse.DatabasePath;
                    }
                }
            }
            return response;
        }

        #region Overrides of BaseReportCommand

        /// <summary>
        /// The report command name.
        /// </summary>
        public string CommandName
        {
            get { return NAME; }
        }

        /// <summary>
        /// Throws NotImplementedException - no non-specific CommandType exists for this report.
        /// </summary>
        public Type CommandType
        {
            // Always throws; this command has no CommandType to return.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Property that provides the class access to the parameters (the Args) with which it was constructed.
        /// </summary>
        public ReportArgs Args { get; set; }

        /// <summary>
        /// Command factory method for dynamically consuming and/or constructing report builder commands.
        /// </summary>
        /// <param name="args"></param>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            // Returns a new command bound to the given args, leaving this instance unchanged.
            return new CustomerActivityReportCommand { Args = args };
        }

        #endregion
    }
}
