/*
 * Builds a local report database for the summary scale purchases report. Execute uses the data
 * source in Args when one is present; otherwise it calls SummaryScalePurchaseExtended on
 * IBackOfficeService through GetReportInformation, copies the parameter list into
 * SummaryScaleInfo, lets CsvHelper process that collection and passes the whole response to
 * SqLiteHelper. Args must be assigned before either public method runs, since both read it.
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
    /// SummaryScalePurchasesCommand
    /// </summary>
    public class SummaryScalePurchasesCommand : BaseReportCommand, IReportCommand<SummaryScalePurchaseExtendedResponse>
    {
        #region Constants

        /// <summary>
        /// Sent to SqLiteHelper.GenerateDatabase as the command name, whichever branch Execute
        /// takes.
        /// </summary>
        private const string NAME = "SummaryScalePurchase";

        #endregion Constants

        #region Service Call

        /// <summary>
        /// Summaries the scale purchase request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static SummaryScalePurchaseExtendedResponse SummaryScalePurchaseExtended(SummaryScalePurchaseExtendedRequest request)
        {
            // A null or unconvertible service result becomes null here and is replaced just below.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.SummaryScalePurchaseExtended(request)) as SummaryScalePurchaseExtendedResponse;
            if (result == null)
            {
                // Placeholder response from the helper, so GetReportInformation does not hand null
                // to its callers.
                result = ServiceHelper.PopulateNullResponse<SummaryScalePurchaseExtendedResponse>();
            }
            return result;
        }

        #endregion Service Call

        #region IReportCommand Members

        /// <summary>
        /// Gets the report information.
        /// </summary>
        /// <returns></returns>
        public SummaryScalePurchaseExtendedResponse GetReportInformation()
        {

            // Sends the list from Clone().ToList(), not the Args list, so the service request and
            // the later response hold separate list objects.
            return SummaryScalePurchaseExtended(new SummaryScalePurchaseExtendedRequest { Parameters = Args.ReportParameterInformationList.Clone().ToList() });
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
            // A supplied data source bypasses the service entirely.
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
                // When the service call fails, Success is never set and DatabasePath stays
                // unassigned.
                if (reportResponse != null && reportResponse.Success)
                {
                    // set the ReportParameterCollection
                    reportResponse.SummaryScaleInfo.ReportParameterCollection = Args.ReportParameterInformationList;
                    // Must run before GenerateDatabase so the database sees the collection after
                    // the helper has handled it.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, reportResponse.SummaryScaleInfo.Collection);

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

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            // Creates a fresh command for args; the current instance is not modified.
            return new SummaryScalePurchasesCommand() { Args = args };
        }

        #endregion ICommand Members
    }
}
