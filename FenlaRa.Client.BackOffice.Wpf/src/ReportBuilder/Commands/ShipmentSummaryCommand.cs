/*
 * Builds a report database for the shipment summary report. A supplied data source goes straight
 * to SqLiteHelper.GenerateDatabase. Without one, the back-office service is queried and its
 * response becomes the database. Args must be set, normally through MakeCommand, before Execute
 * runs.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using CODE.Framework.Core.Utilities.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class ShipmentSummaryCommand : BaseReportCommand, IReportCommand<ShipmentSummaryReportResponse>
    {
        private const string NAME = "ShipmentSummaryExtended";

        private static ShipmentSummaryReportResponse ShipmentSummary(ShipmentSummaryReportRequest request)
        {
            // A null or wrongly typed service result is swapped for PopulateNullResponse's object,
            // so this path never returns null.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ShipmentSummaryReport(request)) as ShipmentSummaryReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<ShipmentSummaryReportResponse>();
            return response;
        }

        public ShipmentSummaryReportResponse GetReportInformation()
        {
            // Unlike the scale override command, the request carries the args parameter list
            // itself rather than a copy.
            return ShipmentSummary(new ShipmentSummaryReportRequest()
            {
                Parameters = Args.ReportParameterInformationList
            });
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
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
                var item = GetReportInformation();
                if (item != null && item.Success)
                {
                    // Parameter handling works on ReportData before GenerateDatabase, so its
                    // effect is in place when the database is built. It is skipped entirely when
                    // the service call fails.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, item.ReportData);
                    var result = SqLiteHelper.GenerateDatabase(CommandName, item);
                    if (result.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = result.DatabasePath;
                    }
                }
            }
            // Success is set only when GenerateDatabase succeeds on whichever branch ran.
            return response;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Each call returns a new instance bound to the given args, so commands never share Args.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ShipmentSummaryCommand() { Args = args };
        }
    }
}
