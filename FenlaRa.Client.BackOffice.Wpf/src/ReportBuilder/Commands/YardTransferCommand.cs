/*
 * Builds a database through SqLiteHelper for the yard-transfer report, either from a data source
 * already held in the report arguments or from report data fetched through IBackOfficeService.
 * MakeCommand binds a new command to a ReportArgs. Execute then picks the path, and the service
 * path goes through GetReportInformation and the private YardTransferReport call. Args must be set
 * first, since both public methods read it without a null check.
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
    class YardTransferCommand : BaseReportCommand, IReportCommand<YardTransferReportResponse>
    {
        /// <summary>
        /// Returned by CommandName and passed to both GenerateDatabase calls in Execute.
        /// </summary>
        const string NAME = "YardTransferExtended";

        #region Helpers

        private static YardTransferReportResponse YardTransferReport(YardTransferReportRequest request)
        {
            // The as cast gives null when the call returns null or a response of another type.
            // Both cases fall through to PopulateNullResponse, so this helper does not hand back
            // null.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.YardTransferReport(request)) as YardTransferReportResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<YardTransferReportResponse>();
            }

            return response;
        }

        #endregion

        #region IReportCommand // YardTransferReportResponse

        public YardTransferReportResponse GetReportInformation()
        {
            // The request gets the list returned by Clone, while Execute later attaches Args' own
            // list to the response.
            var reportParameterCollection = Args.ReportParameterInformationList.Clone().ToList();
            var request = new YardTransferReportRequest
                              {
                                  Parameters = reportParameterCollection
                              };

            var response = YardTransferReport(request);

            return response;
        }

        #endregion

        #region ICommand // ReportResponse

        public ReportResponse Execute()
        {
            // Success and DatabasePath are set only after a successful GenerateDatabase, so any
            // failure returns this object as constructed.
            var cmdResponse = new ReportResponse();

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

                if (response != null && response.Success)
                {
                    var result = response;
                    result.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    // Runs before GenerateDatabase, so any change it makes to
                    // ReportData.Collection is in place when the database is built.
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
            // The called instance serves only as a factory, and each command built here carries
            // its own args.
            return new YardTransferCommand{Args = args};
        }

        #endregion
    }
}
