/*
 * Builds the weight-only ticket report as a database file for the report builder. Execute either
 * hands Args.DataSource straight to SqLiteHelper, or, when there is none, requests weight-only
 * tickets from the back-office service with the report parameters, lets CsvHelper act on the
 * returned ReportData, and builds the database from the whole response. MakeCommand creates
 * instances with Args set, and Args must be set before GetReportInformation or Execute run.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class WeightOnlyReportCommand : BaseReportCommand, IReportCommand<GetWeightOnlyTicketsResponse>
    {
        #region Implementation

        private const string NAME = "GetWeightOnlyTickets";

        /// <summary>
        /// If the service reply is null or is not a GetWeightOnlyTicketsResponse, the as cast
        /// yields null and PopulateNullResponse supplies the response instead.
        /// </summary>
        private static GetWeightOnlyTicketsResponse GetWeightOnlyTickets(GetWeightOnlyTicketsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetWeightOnlyTickets(request)) as GetWeightOnlyTicketsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetWeightOnlyTicketsResponse>();
            return response;
        }

        public GetWeightOnlyTicketsResponse GetReportInformation()
        {
            // The request carries the report parameter list as it stands on Args.
            return GetWeightOnlyTickets(new GetWeightOnlyTicketsRequest{Parameters =  Args.ReportParameterInformationList});
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            // A supplied data source skips the service call and the CSV step entirely.
            if (Args.HasDataSource)
            {
                var sqlResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (sqlResponse.Success)
                {
                    // Success is set only when database generation succeeds, and only then is its
                    // path copied.
                    response.Success = true;
                    response.DatabasePath = sqlResponse.DatabasePath;
                }
            }
            else
            {
                var getWeightTickets = GetReportInformation();
                if (getWeightTickets != null && getWeightTickets.Success)
                {
                    var weightTickets = getWeightTickets;

                    // Runs before the database is built, with the same parameter list the request
                    // used, against the response's ReportData.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                       weightTickets.ReportData);

                    // The full response object is passed to the database generator, not only
                    // ReportData.
                    var sqlResponse = SqLiteHelper.GenerateDatabase(CommandName, weightTickets);
                    if (sqlResponse.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = sqlResponse.DatabasePath;
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// This is the name of the action corresponding to this command
        /// </summary>
        public string CommandName
        {
            get { return NAME; }
        }

        /// <summary>
        /// This serves no purpose at the moment
        /// </summary>
        public Type CommandType
        {
            get { return null; }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Returns a new instance with the given args, leaving the object it is called on
        /// unchanged.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new WeightOnlyReportCommand { Args = args };
        }

        #endregion
    }
}
