/*
 * Produces the extended drawer close-out report as a local SQLite database. If Args carries a data
 * source, Execute writes that data to the database unchanged. Otherwise GetReportInformation
 * requests the report from the back-office service. Execute then copies the parameter list onto
 * it, lets CsvHelper handle the parameters against the report's collection, and generates the
 * database from the full response.
 */
using System.Linq;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class DrawerCloseoutCommand : BaseReportCommand, IReportCommand<GetDrawerCloseOutReportResponse>
    {
        /// <summary>
        /// Used as CommandName, the first argument to each GenerateDatabase call.
        /// </summary>
        private const string NAME = "DrawerCloseOutExtended";

        /// <summary>
        /// A null result, or one not of this response type, falls back to
        /// ServiceHelper.PopulateNullResponse, so Execute relies on Success to tell failure apart.
        /// </summary>
        private static GetDrawerCloseOutReportResponse CloseOutDrawerReport(GetDrawerCloseOutReportRequest request)
        {
            var getDrawerCloseOutReportResponse = new ServiceHelper().Call((IBackOfficeService service) => service.CloseOutDrawerReport(request)) as GetDrawerCloseOutReportResponse;
            if (getDrawerCloseOutReportResponse == null)
                getDrawerCloseOutReportResponse = ServiceHelper.PopulateNullResponse<GetDrawerCloseOutReportResponse>();
            return getDrawerCloseOutReportResponse;
        }

        /// <summary>
        /// Sends the parameter list after Clone and ToList. Args must be non-null here.
        /// </summary>
        public GetDrawerCloseOutReportResponse GetReportInformation()
        {

            return CloseOutDrawerReport(new GetDrawerCloseOutReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {

            var response = new ReportResponse();
            // This branch bypasses the service call; the supplied DataSource is the database
            // content.
            if (Args.HasDataSource)
            {

                var result = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
                }
            }
            else
            {
                var drawerCloseOutReport = GetReportInformation();

                // When this check fails, the returned response has no DatabasePath and Success is
                // never set to true.
                if (drawerCloseOutReport != null && drawerCloseOutReport.Success)
                {
                    var reportResponse = drawerCloseOutReport;

                    // Must run before GenerateDatabase, which receives the response including this
                    // collection.
                    reportResponse.CloseOutDrawerReport.ReportParameterCollection = Args.ReportParameterInformationList;

                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, reportResponse.CloseOutDrawerReport.Collection);

                    var result = SqLiteHelper.GenerateDatabase(CommandName, reportResponse);
                    if (result.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = result.DatabasePath;
                    }
                }
            }
            return response;

        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            get { throw new NotImplementedException(); }
        }

        public ReportArgs Args
        {
            get;
            set;
        }

        /// <summary>
        /// Factory method: each call yields a separate command carrying its own args.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new DrawerCloseoutCommand { Args = args };
        }
    }
}
