/*
 * Fetches the container movement history report from the back-office service in one unpaged call,
 * using the args' parameters. If that call succeeds, the rows and their parameters are passed to
 * SqLiteHelper under CommandName, and the generated database path is returned. MakeCommand creates
 * the instance with its args, which GetReportInformation and Execute both read.
 */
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
    public class ContainerMovementHistoryCommand : BaseReportCommand, IReportCommand<ContainerMovementHistoryReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        /// <summary>
        /// This is the name given to SqLiteHelper with the response; it carries an Extended suffix
        /// that the class name lacks.
        /// </summary>
        private const string NAME = "ContainerMovementHistoryExtended";
        #region Clients

        private static ContainerMovementHistoryReportResponse ContainerMovementHistoryReport(ContainerMovementHistoryReportRequest request)
        {
            // A null result, or one of another type, turns into null through the as cast and is
            // replaced by ServiceHelper.PopulateNullResponse for this response type.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ContainerMovementHistoryReport(request)) as ContainerMovementHistoryReportResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<ContainerMovementHistoryReportResponse>();
            }
            return response;
        }

        public ContainerMovementHistoryReportResponse GetReportInformation()
        {
            // The parameter list passes through Clone and ToList, so the request gets a new list
            // object rather than the args' list.
            var requestDefinition = new ContainerMovementHistoryReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
            };

            return ContainerMovementHistoryReport(requestDefinition);
        }

        #endregion Clients

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            var outputResponse = GetReportInformation();

            // Failure of the service call leaves the response without Success or DatabasePath set
            // here.
            if (outputResponse != null && outputResponse.Success)
            {
                outputResponse.Report.ReportParameterCollection = Args.ReportParameterInformationList;
                // This is applied to the report rows before the database is generated from the
                // same response, so generation sees its effect.
                Args.ReportParameterInformationList.HandleParameterIfExists(outputResponse.Report.Collection);
                var result = SqLiteHelper.GenerateDatabase(this.CommandName, outputResponse);

                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
                }
            }
            return response;
        }

        public string CommandName { get { return NAME; } }
        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ContainerMovementHistoryCommand { Args = args };
        }
    }
}
