/*
 * Produces the batch check ticket approval report from the back-office service's
 * tickets-by-closed-date call, with the request flagged IsByTicketIdList. Execute fetches the
 * response, attaches the parameters from Args to its TicketsByClosedDate collection and runs the
 * CSV parameter handling. It then passes CommandName and the result to
 * SqLiteHelper.GenerateDatabase. Success and DatabasePath are set only when the service response
 * and the generation both succeed. Args must be set, as MakeCommand does, before Execute runs.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class BatchCheckTicketApprovalCommand:BaseReportCommand, IReportCommand<GetTicketsByClosedDateReportResponse>
    {
        public string CommandName
        {
            get
            {
                // The name is a literal returned directly rather than a constant field, and it is
                // the name passed to GenerateDatabase.
                return "BatchCheckTicketApproval";
            }
        }
        public Type CommandType
        {
            get
            {
                return typeof(BatchCheckTicketApprovalCommand);
            }
        }
        public Args.ReportArgs Args { get; set; }
        public ICommand<ReportResponse> MakeCommand(Args.ReportArgs args)
        {
            return new BatchCheckTicketApprovalCommand { Args = args};
        }

        private static GetTicketsByClosedDateReportResponse GetTicketsByClosedDateReport(GetTicketsByClosedDateReportRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.TicketsByClosedDate(request)) as GetTicketsByClosedDateReportResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetTicketsByClosedDateReportResponse>();
        }

        public GetTicketsByClosedDateReportResponse GetReportInformation()
        {
            // Parameters takes the Args list object itself, with no Clone or ToList step, so any
            // change to the request's Parameters also changes Args.ReportParameterInformationList.
            var request = new GetTicketsByClosedDateReportRequest()
            {
                IsByTicketIdList = true,
                Parameters = Args.ReportParameterInformationList
            };

            var response = GetTicketsByClosedDateReport(request);
            return response;
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            var ticketsByClosedDateResponse = GetReportInformation();
            // If the response is missing or unsuccessful, the new ReportResponse is returned with
            // Success and DatabasePath left unset.
            if (ticketsByClosedDateResponse != null && (ticketsByClosedDateResponse.Success))
            {
                var result = ticketsByClosedDateResponse;
                
                result.TicketsByClosedDate.ReportParameterCollection = Args.ReportParameterInformationList;

                CsvHelper.HandleParameterIfExists<ClosedTicketsByDateReportInformation>(Args.ReportParameterInformationList, result.TicketsByClosedDate.Collection);

                var insertResponse = SqLiteHelper.GenerateDatabase(CommandName, result);

                if (insertResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = insertResponse.DatabasePath;
                }
            }
            return response;
        }
    }
}
