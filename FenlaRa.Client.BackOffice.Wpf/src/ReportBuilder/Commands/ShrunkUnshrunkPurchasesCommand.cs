/*
 * Builds a local report database for the shrunk/unshrunk purchases report. Execute either hands an
 * existing data source from Args straight to SqLiteHelper, or fetches the report from
 * IBackOfficeService through GetReportInformation, attaches the caller's parameter list, lets
 * CsvHelper process the returned collection and then generates the database from the response.
 * Args is the only shared state and must be set, normally through MakeCommand, before Execute or
 * GetReportInformation runs.
 */
using System.Linq;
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
    /// ShrunkUnshrunkPurchasesCommand
    /// </summary>
    internal class ShrunkUnshrunkPurchasesCommand : BaseReportCommand, IReportCommand<ShrunkUnshrunkReportResponse>
    {
        #region Constants

        /// <summary>
        /// Passed as the command name to SqLiteHelper.GenerateDatabase in both branches of Execute.
        /// </summary>
        private const string NAME = "ShrunkUnshrunkPurchasesExtended";

        #endregion Constants

        #region Service Call

        /// <summary>
        /// Shrunks the unshrunk purchases request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static ShrunkUnshrunkReportResponse ShrunkUnshrunkPurchases(ShrunkUnshrunkReportRequest request)
        {
            // A null result, or one the as cast cannot convert, falls through to the fallback
            // below.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.ShrunkUnshrunkReport(request)) as ShrunkUnshrunkReportResponse;
            if (result == null)
            {
                // Substitutes the helper's placeholder response instead of returning null; Execute
                // still checks Success before using it.
                result = ServiceHelper.PopulateNullResponse<ShrunkUnshrunkReportResponse>();
            }
            return result;
        }

        #endregion Service Call

        #region IReportCommand Members

        /// <summary>
        /// Gets the report information.
        /// </summary>
        /// <returns></returns>
        public ShrunkUnshrunkReportResponse GetReportInformation()
        {
            // The request gets the list produced by Clone().ToList() rather than the Args list
            // itself, while Execute later attaches the Args list to the response.
            return ShrunkUnshrunkPurchases(new ShrunkUnshrunkReportRequest { Parameters = Args.ReportParameterInformationList.Clone().ToList() });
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
            // With a data source already supplied, no service call is made and the database is
            // built straight from Args.DataSource.
            if (Args.HasDataSource)
            {

                var sqliteResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (sqliteResponse.Success)
                {
                    commandResponse.Success = true;
                    commandResponse.DatabasePath = sqliteResponse.DatabasePath;
                }
            }
            else
            {
                var reportResponse = GetReportInformation();
                // A failed service response skips the database step, so the returned response
                // carries no database path.
                if (reportResponse != null && reportResponse.Success)
                {
                    // set the ReportParameterCollection
                    reportResponse.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    // Runs before GenerateDatabase, so the database is built only after the helper
                    // has processed the report collection.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, reportResponse.ReportData.Collection);

                    // create database
                    var sqliteResponse = SqLiteHelper.GenerateDatabase(CommandName, reportResponse);
                    if (sqliteResponse.Success)
                    {
                        commandResponse.Success = true;
                        commandResponse.DatabasePath = sqliteResponse.DatabasePath;
                    }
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

        /// <summary>
        /// Returns a new command bound to args and leaves this instance's Args unchanged.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ShrunkUnshrunkPurchasesCommand() { Args = args };
        }

        #endregion ICommand Members
    }
}
