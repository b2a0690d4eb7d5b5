/*
 * Builds the work-order report as a database file for the report builder. Unlike commands that
 * accept a data source, Execute always asks the back-office service for the report using Args'
 * parameters, lets CsvHelper act on the report's collection, and then builds the database from the
 * whole response. MakeCommand creates instances with Args set, and Args must be set before
 * GetReportInformation or Execute run.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class WorkOrderCommand : BaseReportCommand, IReportCommand<WorkOrderReportResponse>
    {
        #region Implementation

        private const string NAME = "WorkOrder";

        /// <summary>
        /// If the service reply is null or is not a WorkOrderReportResponse, the as cast yields
        /// null and PopulateNullResponse supplies the response instead.
        /// </summary>
        private static WorkOrderReportResponse WorkOrderReport(WorkOrderReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.WorkOrderReport(request)) as WorkOrderReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<WorkOrderReportResponse>();
            return response;
        }

        public WorkOrderReportResponse GetReportInformation()
        {
            // The request carries the report parameter list as it stands on Args.
            return WorkOrderReport(new WorkOrderReportRequest{Parameters = Args.ReportParameterInformationList});
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            var getWorkOrderResponse = GetReportInformation();
            // When the service reply is unsuccessful, the CSV and database steps are skipped.
            if (getWorkOrderResponse != null && getWorkOrderResponse.Success)
            {
                var workOrder = getWorkOrderResponse;

                // The collection is read through Report, one level deeper than the response
                // itself.
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                    workOrder.Report.Collection);

                // The full response is passed, not only Report.Collection.
                var sqlResponse = SqLiteHelper.GenerateDatabase(CommandName, workOrder);
                if (sqlResponse.Success)
                {
                    // Success is set only when database generation succeeds, and only then is its
                    // path copied.
                    response.Success = true;
                    response.DatabasePath = sqlResponse.DatabasePath;
                }
            }
            
            return response;
        }

        /// <summary>
        /// This is the name of the action corresponding to this command
        /// </summary>
        public string CommandName
        {
            get { return NAME; }
        }

        /// <summary>
        /// This serves no purpose at the moment
        /// </summary>
        public Type CommandType
        {
            get { return null; }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Returns a new instance with the given args, leaving the object it is called on
        /// unchanged.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new WorkOrderCommand { Args = args };
        }

        #endregion
    }
}
