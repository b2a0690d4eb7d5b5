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
    /// Command class that handles making the call to the BackOfficeService for the ContractPositionByMaterial report,
    /// generating the .csv and .sqlite database, and returning the database to the client (Wpf).
    /// </summary>
    public class ContractPositionByMaterialReportCommand : BaseReportCommand, IReportCommand<ContractPositionByMaterialReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        /// <summary>
        /// The name is passed to SqLiteHelper.GenerateDatabase on every run, so changing it changes
        /// what the database is generated under.
        /// </summary>
        private const string NAME = "ContractPositionByMaterial";

        /// <summary>
        /// Retrieves the report data from the service.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        static ContractPositionByMaterialReportResponse ContractPositionByMaterialReport(ContractPositionByMaterialReportRequest request)
        {
            // The "as" cast turns a response of another type into null, so both a missing reply
            // and a mistyped reply fall through to the placeholder below.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ContractPositionByMaterialReport(request)) as ContractPositionByMaterialReportResponse;
            // Callers never see null from here; a placeholder response stands in and Execute
            // checks its Success flag.
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<ContractPositionByMaterialReportResponse>();
            return response;
        }

        /// <summary>
        /// Calls the BackOfficeService.ContractPositionByMaterialReport method with the built-up request.
        /// </summary>
        /// <returns></returns>
        public ContractPositionByMaterialReportResponse GetReportInformation()
        {
            // The service receives a clone of the parameter list, so nothing done to the request
            // can change the user's own list in Args.
            return ContractPositionByMaterialReport(new ContractPositionByMaterialReportRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        /// <summary>
        /// Runs the service call, applies the parameters and builds the database. Success stays
        /// false unless both the service call and the database build succeed, and DatabasePath is
        /// set only then.
        /// </summary>
        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            var serviceResponse = GetReportInformation();
            if (serviceResponse != null && serviceResponse.Success)
            {
                var dataObj = serviceResponse;
                // The original list is attached here, not the clone, so the stored report
                // parameters are the ones the user set.
                dataObj.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                // Parameters are applied to the returned rows before the database is built,
                // because the database is built from this same object.
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, dataObj.ReportData.Collection);
                var generateSqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase(CommandName, dataObj);
                if (generateSqLiteDatabaseResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = generateSqLiteDatabaseResponse.DatabasePath;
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
            // Reading this property always throws, so generic code must not touch it for this
            // command.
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
            // Each call yields a new command holding the given args, so one instance can act as a
            // factory without sharing state.
            return new ContractPositionByMaterialReportCommand { Args = args };
        }

        #endregion
    }
}
