/*
 * Fetches check register data from the back-office service and turns it into a SQLite database
 * whose path goes back to the report builder. MakeCommand creates a new instance bound to the
 * given ReportArgs. Execute then calls GetReportInformation, which sends the report parameters in
 * a request. It attaches the Args parameter list to the returned items, passes them through
 * CsvHelper and generates the database under CommandName. If the service call or generation does
 * not succeed, Execute returns a ReportResponse whose Success and DatabasePath it never set.
 */
#pragma warning disable 1591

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
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class CheckRegisterReportCommand : BaseReportCommand, IReportCommand<CheckRegisterReportResponse>
    {
        private const string NAME = "CheckRegister";

        /// <summary>
        /// The service result is cast with "as", so a null result and a result of another type both
        /// end up null. Null is then replaced with the object from PopulateNullResponse.
        /// </summary>
        private static CheckRegisterReportResponse CheckRegisterReportExtended(CheckRegisterReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.CheckRegisterReport(request)) as
                           CheckRegisterReportResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<CheckRegisterReportResponse>();
            }
            return response;
        }

        public CheckRegisterReportResponse GetReportInformation()
        {
            // The request gets the result of Clone().ToList() rather than the Args list itself,
            // while Execute later attaches the Args list to the response.
            return CheckRegisterReportExtended(new CheckRegisterReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            var reportResponse = new ReportResponse();
            var checkRegisterReportResponse = GetReportInformation();
            // Both the null check and Success must pass before the items are touched. Otherwise
            // Execute returns the fresh, unset response.
            if (checkRegisterReportResponse != null && checkRegisterReportResponse.Success)
            {
                var response = checkRegisterReportResponse;
                // The parameter list is put on the report items before CsvHelper and SqLiteHelper
                // read the response.
                response.ReportItems.ReportParameterCollection = Args.ReportParameterInformationList;
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                    response.ReportItems.Collection);
                // The database is generated under the name "CheckRegister" from the whole service
                // response.
                var sqLiteGenerationResponse = SqLiteHelper.GenerateDatabase(CommandName, response);
                if (sqLiteGenerationResponse.Success)
                {
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = sqLiteGenerationResponse.DatabasePath;
                }
            }
            return reportResponse;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            get { return GetType(); }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Returns a new command bound to args. The instance MakeCommand is called on keeps its own
        /// Args unchanged.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new CheckRegisterReportCommand{Args = args};
        }
    }
}

#pragma warning restore 1591
