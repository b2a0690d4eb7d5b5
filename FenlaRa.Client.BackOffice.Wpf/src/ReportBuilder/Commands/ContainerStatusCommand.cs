/*
 * Builds the container status report in one service call with the args' parameters. A successful
 * response gets those parameters attached, its rows go through HandleParameterIfExists, and
 * SqLiteHelper turns it into a database whose path is returned. Instances come from MakeCommand,
 * which sets the Args that the other members read.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class ContainerStatusCommand : BaseReportCommand, IReportCommand<ContainerStatusReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        private const string NAME = "ContainerStatusExtended";
        #region Clients

        /// <summary>
        /// The as cast turns a null or differently typed service result into null, which is then
        /// replaced by ServiceHelper.PopulateNullResponse for this response type.
        /// </summary>
        private static ContainerStatusReportResponse ContainerStatusReport(ContainerStatusReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ContainerStatusReport(request)) as ContainerStatusReportResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<ContainerStatusReportResponse>();
            }
            return response;
        }

        public ContainerStatusReportResponse GetReportInformation()
        {
            // Unlike the sibling commands, the args' parameter list is assigned as it is, with no
            // Clone or ToList call.
            return ContainerStatusReport(new ContainerStatusReportRequest {Parameters = Args.ReportParameterInformationList});
        }
        #endregion Clients

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            var outputResponse = GetReportInformation();

            // No database is generated unless the response is non-null and successful; in that
            // case Success and DatabasePath are not set here.
            if (outputResponse != null && outputResponse.Success)
            {
                outputResponse.Report.ReportParameterCollection = Args.ReportParameterInformationList;
                Args.ReportParameterInformationList.HandleParameterIfExists(outputResponse.Report.Collection);
                var result = SqLiteHelper.GenerateDatabase(this.CommandName, outputResponse);

                // DatabasePath is taken from the helper only after it reports success.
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

        /// <summary>
        /// Each call returns a new command bound to the given args.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ContainerStatusCommand { Args = args };
        }
    }
}
