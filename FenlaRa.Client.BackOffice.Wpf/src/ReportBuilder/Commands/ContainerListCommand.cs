/*
 * Builds the container list report. The args' parameters are sent once to the back-office service,
 * and a successful response, with those parameters attached, is turned into a SQLite database
 * whose path is returned. MakeCommand yields a new instance bound to the given args, which Execute
 * reads.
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
    public class ContainerListCommand : BaseReportCommand, IReportCommand<ContainerListReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
        private const string NAME = "ContainerList";
        #region Clients

        /// <summary>
        /// Because of the as cast, a null or differently typed service result falls back to
        /// ServiceHelper.PopulateNullResponse for this response type.
        /// </summary>
        private static ContainerListReportResponse ContainerListReport(ContainerListReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ContainerListReport(request)) as ContainerListReportResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<ContainerListReportResponse>();
            }
            return response;
        }

        public ContainerListReportResponse GetReportInformation()
        {
            // ToList creates a new list, so the request does not hold the args' own list object.
            var requestDefinition = new ContainerListReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
            };

            return ContainerListReport(requestDefinition);
        }

        #endregion Clients

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            var outputResponse = GetReportInformation();

            // The database is built only for a non-null, successful response. Otherwise the
            // response is returned without Success or DatabasePath being set here.
            if (outputResponse != null && outputResponse.Success)
            {
                outputResponse.Report.ReportParameterCollection = Args.ReportParameterInformationList;
                // This runs on the report rows after the parameters are attached and before
                // database generation, so the database receives the collection as this call leaves
                // it.
                Args.ReportParameterInformationList.HandleParameterIfExists(outputResponse.Report.Collection);
                var result = SqLiteHelper.GenerateDatabase(this.CommandName, outputResponse);

                // DatabasePath is copied only when generation succeeds.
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
            return new ContainerListCommand {Args = args};
        }
    }
}
