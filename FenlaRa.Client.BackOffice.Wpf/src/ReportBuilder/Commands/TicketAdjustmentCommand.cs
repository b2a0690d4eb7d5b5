/*
 * Builds a local report database for the ticket adjustment report. Execute always calls the
 * service through GetReportInformation; there is no branch for a data source in Args. On a
 * successful response, CsvHelper processes the ticket, ticket item log and ticket item tax log
 * lists in turn before SqLiteHelper generates the database, and the result reports success and the
 * database path only when that last step succeeds.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    /// <summary>
    /// TicketAdjustmentCommand
    /// </summary>
    internal class TicketAdjustmentCommand : BaseReportCommand, IReportCommand<TicketAdjustmentReportResponse>
    {
        #region Constants

        /// <summary>
        /// Command name handed to SqLiteHelper.GenerateDatabase.
        /// </summary>
        private const string NAME = "TicketAdjustmentReport";

        #endregion Constants

        #region Service Call

        /// <summary>
        /// Tickets the adjustment report.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static TicketAdjustmentReportResponse TicketAdjustmentReport(TicketAdjustmentReportRequest request)
        {
            // If the service returns null or something the as cast rejects, result is null and the
            // fallback applies.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.TicketAdjustmentReport(request)) as TicketAdjustmentReportResponse;
            if (result == null)
            {
                // Ensures a response object is returned even when the call produced none.
                result = ServiceHelper.PopulateNullResponse<TicketAdjustmentReportResponse>();
            }
            return result;
        }

        #endregion Service Call

        #region IReportCommand Members

        /// <summary>
        /// Gets the report information.
        /// </summary>
        /// <returns></returns>
        public TicketAdjustmentReportResponse GetReportInformation()
        {
            // Unlike the other commands, the Args parameter list itself is placed on the request,
            // without Clone().
            return TicketAdjustmentReport(new TicketAdjustmentReportRequest { Parameters = Args.ReportParameterInformationList });
        }

        #endregion IReportCommand Members

        #region ICommand Members

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns></returns>
        public ReportResponse Execute()
        {
            var commandResponse = new ReportResponse();
            // Any data source set in Args is ignored; the report always comes from the service.
            var reportResponse = GetReportInformation();
            // Without a successful response, no list is processed and no database is generated.
            if (reportResponse != null && reportResponse.Success)
            {
                // The three lists are each processed against the same parameter list before the
                // database is created from the response.
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, reportResponse.TicketList);

                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, reportResponse.TicketItemLogList);

                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, reportResponse.TicketItemTaxLogList);

                // create database
                var sqliteResponse = SqLiteHelper.GenerateDatabase(CommandName, reportResponse);
                if (sqliteResponse.Success)
                {
                    commandResponse.Success = true;
                    commandResponse.DatabasePath = sqliteResponse.DatabasePath;
                }
            }

            return commandResponse;
        }

        /// <summary>
        /// Gets the name of the command.
        /// </summary>
        /// <value>
        /// The name of the command.
        /// </value>
        public string CommandName
        {
            get { return NAME; }
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            // Returns a new command holding args, leaving this instance unchanged.
            return new TicketAdjustmentCommand() { Args = args };
        }
        #endregion ICommand Members
    }
}
