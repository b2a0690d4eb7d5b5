/*
 * Builds the voided-ticket report as a database file for the report builder. Execute either hands
 * Args.DataSource straight to SqLiteHelper, or, when there is none, asks the back-office service
 * for voided tickets using the report parameters, lets CsvHelper act on the returned ticket list,
 * and builds the database from the whole response. Instances come from MakeCommand, which sets
 * Args, and Args must be set before GetReportInformation or Execute run.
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
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class VoidedTicketsCommand : BaseReportCommand, IReportCommand<GetVoidedTicketReportResponse>
    {
        #region Implementation
        private const string NAME = "VoidedTicketsExtended";

        /// <summary>
        /// The as cast turns both a null reply and a reply of another type into null, and in either
        /// case PopulateNullResponse supplies the response instead.
        /// </summary>
        private static GetVoidedTicketReportResponse VoidedTicket(GetVoidedTicketReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.VoidedTicket(request)) as GetVoidedTicketReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetVoidedTicketReportResponse>();
            return response;
        }

        public GetVoidedTicketReportResponse GetReportInformation()
        {
            // The request carries the current report parameter list as it stands on Args.
            return VoidedTicket(new GetVoidedTicketReportRequest{Parameters = Args.ReportParameterInformationList});
        }


        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            // A supplied data source skips the service call and the CSV step entirely.
            if (Args.HasDataSource)
            {

                var sqlResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (sqlResponse.Success)
                {
                    // Success is set only when database generation succeeds, and only then is its
                    // path copied.
                    response.Success = true;
                    response.DatabasePath = sqlResponse.DatabasePath;
                }
            }
            else
            {

                var getVoidedTicketsResponse = GetReportInformation();
                if (getVoidedTicketsResponse != null && getVoidedTicketsResponse.Success)
                {
                    var voidedTickets = getVoidedTicketsResponse;

                    // Runs before the database is built, with the same parameter list the request
                    // used, against the response's voided-ticket collection.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList,
                       voidedTickets.VoidedTicket);

                    // The full response is passed, not just the ticket list, so the database is
                    // built from every part of the reply.
                    var sqlResponse = SqLiteHelper.GenerateDatabase(CommandName, voidedTickets);
                    if (sqlResponse.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = sqlResponse.DatabasePath;
                    }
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
            return new VoidedTicketsCommand { Args = args };
        }

        #endregion
    }
}
