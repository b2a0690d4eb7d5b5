/*
 * Produces a SQLite database for the tickets-by-inventory-pack report and returns its path in a
 * ReportResponse. MakeCommand creates a fresh instance holding the given ReportArgs, which Execute
 * then reads. When the args already carry a data source, that source goes straight to
 * SqLiteHelper. Otherwise GetReportInformation calls the back office service through ReportData,
 * the returned rows get the report parameters attached and passed to CsvHelper, and the result is
 * written to the database.
 */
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

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class TicketsByInventoryPackCommand : BaseReportCommand, IReportCommand<TicketsByInventoryPackReportResponse>
    {
        #region Fields
        /// <summary>
        /// Returned by CommandName and passed to SqLiteHelper.GenerateDatabase in both branches of
        /// Execute.
        /// </summary>
        private const string NAME = "TicketsByInventoryPackExtended";
        #endregion

        #region Implementation of ICommandFactory<in ReportArgs,out ReportResponse>
        public string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            get { throw new NotImplementedException(); }
        }

        public ReportArgs Args { get; set; }


        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            // Execute reads Args on every path, so the new instance is given the caller's args
            // here.
            return new TicketsByInventoryPackCommand { Args = args };
        }

        #endregion

        #region Implementation of ICommand<out ReportResponse>

        public ReportResponse Execute()
        {
            // Keeps its default values unless a database is generated, so a failed service call or
            // database step returns this response without Success set.
            var csvResponse = new ReportResponse();

            if (Args.HasDataSource)
            {
                // The result is typed dynamic, so Success and DatabasePath are looked up at run
                // time.
                dynamic sqLiteResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (sqLiteResponse.Success)
                {
                    csvResponse.Success = true;
                    csvResponse.DatabasePath = sqLiteResponse.DatabasePath;
                }
            }
            else
            {
                TicketsByInventoryPackReportResponse reportInformation = GetReportInformation();

                if (reportInformation != null && reportInformation.Success)
                {
                    // The parameters are set on the response before it is handed to
                    // GenerateDatabase, so they are part of what it receives.
                    reportInformation.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, reportInformation.ReportData.Collection);
                    GenerateSqLiteDatabaseResponse response = SqLiteHelper.GenerateDatabase(CommandName, reportInformation);
                    if (response.Success)
                    {
                        csvResponse.Success = true;
                        csvResponse.DatabasePath = response.DatabasePath;
                    }
                }
            }
            return csvResponse;
        }
        #endregion

        #region Implementation of IReportCommand<TicketsByInventoryPackReportResponse>

        private static TicketsByInventoryPackReportResponse ReportData(TicketsByInventoryPackReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.TicketsByInventoryPackReport(request)) as TicketsByInventoryPackReportResponse;
            if (response == null)
            {
                // The as cast gives null both for a null result and for one of another type;
                // either way the caller still gets a response object.
                response = ServiceHelper.PopulateNullResponse<TicketsByInventoryPackReportResponse>();
            }
            return response;
        }

        public TicketsByInventoryPackReportResponse GetReportInformation()
        {
            return ReportData(new TicketsByInventoryPackReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }
        #endregion
    }
}
