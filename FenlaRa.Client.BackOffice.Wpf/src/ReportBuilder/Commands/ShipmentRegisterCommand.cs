/*
 * Produces the shipment register report as a SQLite database, taking its data from the back-office
 * ShipmentSummaryReport service call and its ShipmentSummaryReportResponse type. Execute uses the
 * data source in Args when one is present. Otherwise it requests the report with the parameter
 * list in Args, hands the parameters and ReportData to CsvHelper, and builds the database from the
 * response. MakeCommand returns a new instance bound to the given Args, which is how
 * ReportCommandParser turns its listed factory into a runnable command.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class ShipmentRegisterCommand : BaseReportCommand, IReportCommand<ShipmentSummaryReportResponse>
    {
        private const string NAME = "ShipmentRegister";

        /// <summary>
        /// A null result, or a result that is not a ShipmentSummaryReportResponse, is cast to null
        /// by 'as' and replaced with the output of ServiceHelper.PopulateNullResponse.
        /// </summary>
        private static ShipmentSummaryReportResponse ShipmentSummary(ShipmentSummaryReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ShipmentSummaryReport(request)) as ShipmentSummaryReportResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<ShipmentSummaryReportResponse>();
            }

            return response;
        }

        public ShipmentSummaryReportResponse GetReportInformation()
        {
            return ShipmentSummary(new ShipmentSummaryReportRequest { Parameters = Args.ReportParameterInformationList });
        }

        /// <summary>
        /// Both branches read Args, so it must be non-null. DatabasePath is set only together with
        /// Success, and only when SqLiteHelper reports success.
        /// </summary>
        public ReportResponse Execute()
        {
            var reportResponse = new ReportResponse();

            // When a data source is supplied, the service call is skipped entirely.
            if (Args.HasDataSource)
            {
                var sqliteResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (sqliteResponse.Success)
                {
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = sqliteResponse.DatabasePath;
                }
            }
            else
            {
                var response = GetReportInformation();
                if (response != null && response.Success)
                {
                    var data = response;

                    // Called before GenerateDatabase, so any change it makes to ReportData is in
                    // the data written to SQLite.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, data.ReportData);

                    var sqliteResponse = SqLiteHelper.GenerateDatabase(CommandName, data);
                    if (sqliteResponse.Success) 
                    {
                        reportResponse.Success = true;
                        reportResponse.DatabasePath = sqliteResponse.DatabasePath;
                    }
                }
            }

            return reportResponse;
        }

        /// <summary>
        /// GetByName matches this name case-insensitively, and it is passed to
        /// SqLiteHelper.GenerateDatabase with the report data.
        /// </summary>
        public string CommandName
        {
            get
            {
                return NAME;
            }
        }

        public Type CommandType
        {
            get { return typeof(ShipmentRegisterCommand); }
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ShipmentRegisterCommand { Args = args };
        }

    }
}
