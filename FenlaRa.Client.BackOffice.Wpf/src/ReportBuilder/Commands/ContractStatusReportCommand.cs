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

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    /// <summary>
    /// Command class that handles making the call to the BackOfficeService for the ContractStatus report,
    /// generating the .csv and .sqlite database, and returning the database to the client (Wpf).
    /// </summary>
    class ContractStatusReportCommand : BaseReportCommand, IReportCommand<ContractStatusReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        /// <summary>
        /// This name differs from the class name, and it is the name passed to
        /// SqLiteHelper.GenerateDatabase.
        /// </summary>
        private const string NAME = "ContractStatusExtended";

        /// <summary>
        /// Retrieves the report data from the service.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        static ContractStatusReportResponse ContractStatusReport(ContractStatusReportRequest request)
        {
            // A reply of another type becomes null through "as" and is replaced below, the same as
            // no reply.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ContractStatusReport(request)) as ContractStatusReportResponse;
            // The method never returns null; a placeholder response is returned in its place.
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<ContractStatusReportResponse>();
            return response;
        }

        /// <summary>
        /// Calls the BackOfficeService.ContractStatusReport method with the built-up request.
        /// </summary>
        /// <returns></returns>
        public ContractStatusReportResponse GetReportInformation()
        {
            // A clone of the parameters goes to the service, keeping
            // Args.ReportParameterInformationList unchanged by the request.
            return ContractStatusReport(new ContractStatusReportRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        /// <summary>
        /// Executes the command, based on whether a DataSource (sqlite Db) has been assigned to the Args.DataSource property.
        /// </summary>
        /// <returns>The ReportResponse object.</returns>
        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            // Supplied data takes precedence: when a data source is present, the service is not
            // called and the user's parameters are not applied here.
            if (Args.HasDataSource)
            {
                // The result is handled as dynamic because the overload for a supplied data source
                // may return a different type. A missing Success or DatabasePath member fails only
                // at run time.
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
                // A response that failed on the service side leaves Success false, and no database
                // is built from it.
                if (serviceResponse != null && serviceResponse.Success)
                {
                    var dataObj = serviceResponse;
                    // The original parameter list, not the clone, is stored on the report data.
                    dataObj.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    // Parameters must be applied before GenerateDatabase, which reads the same
                    // object.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, dataObj.ReportData.Collection);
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
            // Always throws; callers must not read CommandType for this report.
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
            // A new command is made for each args, so instances made by the factory share nothing.
            return new ContractStatusReportCommand { Args = args };
        }

        #endregion
    }
}
