/*
 * Builds a SQLite database for the truck list report from data fetched from the back office
 * service. Execute calls GetReportInformation, which sends the current report parameters through
 * TruckListReport. On a successful response, Execute attaches the parameters to the report, lets
 * CsvHelper handle them and writes the response with SqLiteHelper, returning the database path.
 * Execute always goes to the service and never reads Args.DataSource.
 */
using System;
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
    public class TruckListCommand : BaseReportCommand, IReportCommand<TruckListReportResponse>
    {
        #region Fields
        /// <summary>
        /// Returned by CommandName and used by SqLiteHelper.GenerateDatabase when the database is
        /// built.
        /// </summary>
        private const string NAME = "TruckList";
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
            return new TruckListCommand
            {
                Args = args
            };
        }

        private static TruckListReportResponse TruckListReport(TruckListReportRequest request)
        {
            // The as cast yields null for a null or differently typed result, and
            // PopulateNullResponse supplies a response object in its place.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.TruckListReport(request)) as TruckListReportResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<TruckListReportResponse>();
            }
            return response;
        }

        public TruckListReportResponse GetReportInformation()
        {
            return TruckListReport(new TruckListReportRequest
            {
                Parameters = Args.ReportParameterInformationList
            });
        }

        #endregion

        #region Implementation of ICommand<out ReportResponse>
        public ReportResponse Execute()
        {
            // Success stays unset unless both the service call and the database generation
            // succeed.
            var csvResponse = new ReportResponse();

            TruckListReportResponse reportInformation = GetReportInformation();

            if (reportInformation != null && reportInformation.Success)
            {
                // The parameters are attached before the response is passed to GenerateDatabase,
                // so the database step receives them together with the rows.
                reportInformation.Report.ReportParameterCollection = Args.ReportParameterInformationList;
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, reportInformation.Report.Collection);
                GenerateSqLiteDatabaseResponse response = SqLiteHelper.GenerateDatabase(CommandName, reportInformation);
                if (response.Success)
                {
                    csvResponse.Success = true;
                    csvResponse.DatabasePath = response.DatabasePath;
                }
            }

            return csvResponse;
        }

        #endregion
    }
}
