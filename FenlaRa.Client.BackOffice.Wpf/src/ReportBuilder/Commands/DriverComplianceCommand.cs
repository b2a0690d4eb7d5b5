/*
 * Produces the extended driver-compliance report as a local SQLite database. Unlike commands that
 * accept a data source, Execute always calls the back-office service through GetReportInformation.
 * On success it attaches Args' parameters to the report and passes the parameters and row
 * collection to CsvHelper. It then builds the database from the response. Args must be assigned
 * first.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Linq.Expressions;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class DriverComplianceCommand : BaseReportCommand, IReportCommand<DriverComplianceReportResponse>
    {
        /// <summary>
        /// Passed to SqLiteHelper.GenerateDatabase as the command name.
        /// </summary>
        private const string NAME = "DriverComplianceExtended";

        /// <summary>
        /// The as-cast maps a missing or wrongly typed result to null, which is then replaced by
        /// ServiceHelper.PopulateNullResponse.
        /// </summary>
        private static DriverComplianceReportResponse DriverComplianceReport(DriverComplianceReportRequest request)
        {
            var driverComplianceReportResponse = new ServiceHelper().Call((IBackOfficeService service) => service.DriverComplianceReport(request)) as DriverComplianceReportResponse;
            if (driverComplianceReportResponse == null)
                driverComplianceReportResponse = ServiceHelper.PopulateNullResponse<DriverComplianceReportResponse>();
            return driverComplianceReportResponse;
        }

        /// <summary>
        /// Sends the ReportParameterInformationList instance itself as Parameters, without Clone or
        /// ToList.
        /// </summary>
        public DriverComplianceReportResponse GetReportInformation()
        {
            return DriverComplianceReport(new DriverComplianceReportRequest
            {
                Parameters = Args.ReportParameterInformationList
            });
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            var driverComplianceReport = GetReportInformation();

            // Success is set only after both the service response and the database build succeed.
            // Otherwise the new ReportResponse is returned as created.
            if (driverComplianceReport != null && driverComplianceReport.Success)
            {
                var reportResponse = driverComplianceReport;

                // Done before GenerateDatabase, which gets the whole response.
                reportResponse.Report.ReportParameterCollection = Args.ReportParameterInformationList;

                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                    reportResponse.Report.Collection);

                var result = SqLiteHelper.GenerateDatabase(CommandName, reportResponse);
                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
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
            get; set;
        }
        /// <summary>
        /// Returns a new instance holding args, leaving this one untouched.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new DriverComplianceCommand { Args = args };
        }
    }
}
