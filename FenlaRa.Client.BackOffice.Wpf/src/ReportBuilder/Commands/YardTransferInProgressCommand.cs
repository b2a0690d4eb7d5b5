/*
 * Produces the Yard Transfer In Progress report data as a SQLite database and returns its path.
 * MakeCommand creates an instance carrying the ReportArgs. Execute then either builds the database
 * directly from a supplied data source, or first fetches the report data from the back-office
 * service using the parameter list. Success is set in the returned ReportResponse only when
 * database generation succeeds.
 */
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
    internal class YardTransferInProgressCommand : BaseReportCommand, IReportCommand<YardTransferInProgressReportResponse>
    {
        private const string NAME = "YardTransferInProgress";

        /// <summary>
        /// Calls the service's Yard Transfer In Progress Report method.
        /// </summary>
        /// <param name="request">The request <see cref="YardTransferInProgressReportRequest"/></param>
        /// <returns>The response <see cref="YardTransferInProgressReportResponse"/></returns>
        private static YardTransferInProgressReportResponse YardTransferInProgressReport(YardTransferInProgressReportRequest request)
        {
            var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.YardTransferInProgressReport(request)) as YardTransferInProgressReportResponse;
            if (returnValue == null)
                returnValue = ServiceHelper.PopulateNullResponse<YardTransferInProgressReportResponse>();

            return returnValue;
        }

        /// <summary>
        /// Args must be set first, as MakeCommand does, because the parameter list is read from it
        /// and passed through Clone and ToList for the request.
        /// </summary>
        public YardTransferInProgressReportResponse GetReportInformation()
        {
            return YardTransferInProgressReport(new YardTransferInProgressReportRequest { Parameters = Args.ReportParameterInformationList.Clone().ToList() });
        }

        public ReportResponse Execute()
        {
            // This response stays unsuccessful, without a database path, unless generation
            // succeeds, so a failed service call or failed generation returns it as created.
            var returnValue = new ReportResponse();
            if (Args.HasDataSource)
            {
                // With a supplied data source, the service is not called and no parameters are
                // attached to the data.
                var goToNextStep = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (goToNextStep.Success)
                {
                    returnValue.Success = true;
                    returnValue.DatabasePath = goToNextStep.DatabasePath;
                }
            }
            else
            {
                var reportInformationResponse = GetReportInformation();
                // When the service reports failure, nothing further runs.
                if (reportInformationResponse != null && reportInformationResponse.Success)
                {
                    var yardTransferInProgressReportRequest = reportInformationResponse;
                    // The parameter list from Args is attached to the returned report data before
                    // generation.
                    yardTransferInProgressReportRequest.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    // This runs after the parameters are attached and before generation, so
                    // generation sees any change CsvHelper makes to the collection.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, yardTransferInProgressReportRequest.ReportData.Collection);
                    var goToNextStep = SqLiteHelper.GenerateDatabase(CommandName, yardTransferInProgressReportRequest);
                    if (goToNextStep.Success)
                    {
                        returnValue.Success = true;
                        returnValue.DatabasePath = goToNextStep.DatabasePath;
                    }
                }
            }

            return returnValue;
        }

        public string CommandName
        {
            // This name is also passed to SqLiteHelper.GenerateDatabase in both branches of
            // Execute.
            get { return NAME; }
        }

        public Type CommandType
        {
            get { return null; }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Returns a new command holding args and leaves the instance it is called on unchanged, so
        /// one instance can serve as a factory for many.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new YardTransferInProgressCommand
            {
                Args = args
            };
        }
    }
}
