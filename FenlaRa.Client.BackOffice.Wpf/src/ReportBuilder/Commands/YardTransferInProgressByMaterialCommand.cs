/*
 * Produces a database through SqLiteHelper for the in-progress yard-transfer report by material.
 * The data comes either from a data source carried in ReportArgs or from the back-office service.
 * MakeCommand creates a command holding the args. Execute then either writes the supplied data
 * source straight to the database or, through GetReportInformation and the private
 * YardTransferInProgressReport call, fetches report data and writes that. Args must be assigned
 * beforehand, because it is read without a null check.
 */
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using System.Linq.Expressions;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class YardTransferInProgressByMaterialCommand : BaseReportCommand, IReportCommand<YardTransferInProgressReportResponse>
    {
        /// <summary>
        /// Reported as CommandName and given to GenerateDatabase as the command name on both paths.
        /// </summary>
        const string NAME = "YardTransferInProgressByMaterial";

        #region Helpers

        private static YardTransferInProgressReportResponse YardTransferInProgressReport(YardTransferInProgressReportRequest request)
        {
            // A null result, or a result that is not a YardTransferInProgressReportResponse,
            // becomes null through the as cast and is then replaced below.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.YardTransferInProgressReport(request)) as YardTransferInProgressReportResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<YardTransferInProgressReportResponse>();
            }

            return response;
        }

        #endregion

        #region IReportCommand // YardTransferInProgressReportResponse

        public YardTransferInProgressReportResponse GetReportInformation()
        {
            // Only the list returned by Clone is sent to the service. Args' list itself is what
            // Execute assigns to the response afterwards.
            var reportParameterCollection = Args.ReportParameterInformationList.Clone().ToList();
            var request = new YardTransferInProgressReportRequest
                              {
                                  Parameters = reportParameterCollection
                              };

            var response = YardTransferInProgressReport(request);

            return response;
        }

        #endregion

        #region ICommand // ReportResponse

        public ReportResponse Execute()
        {
            var cmdResponse = new ReportResponse();

            // With a data source present, the service is not called at all.
            if (Args.HasDataSource)
            {
                var response = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (response.Success)
                {
                    cmdResponse.Success = true;
                    cmdResponse.DatabasePath = response.DatabasePath;
                }
            }
            else
            {
                var response = GetReportInformation();

                // The null test guards the response even though the helper already substitutes one
                // for null. A response with Success false leaves cmdResponse unsuccessful.
                if (response != null && response.Success)
                {
                    var result = response;
                    result.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    // Called after the parameters are attached and before the database is
                    // generated, so its effect on the collection reaches GenerateDatabase.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, result.ReportData.Collection);

                    var sqlliteResponse = SqLiteHelper.GenerateDatabase(CommandName, result);

                    if (sqlliteResponse.Success)
                    {
                        cmdResponse.Success = true;
                        cmdResponse.DatabasePath = sqlliteResponse.DatabasePath;
                    }
                }
            }

            return cmdResponse;
        }

        #endregion

        #region IReportCommand

        public string CommandName
        {
            get { return NAME; }
        }

        public ReportArgs Args
        {
            get; set;
        }

        #endregion

        #region ICommandFactory<ReportArgs, ReportResponse>

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            // Each call yields a separate command with the given args. The instance it is called
            // on is not changed.
            return new YardTransferInProgressByMaterialCommand{Args = args};
        }

        #endregion
    }
}
