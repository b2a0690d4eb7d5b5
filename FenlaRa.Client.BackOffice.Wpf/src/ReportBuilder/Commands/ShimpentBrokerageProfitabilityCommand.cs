/*
 * Produces the shipment brokerage profitability report as a SQLite database and returns that
 * database's path to the caller. Execute either builds the database straight from a data source
 * already held in Args, or fetches the report from the back-office service using the parameter
 * list in Args. In the second case it passes the parameters and the returned ReportInfo to
 * CsvHelper, then builds the database from the service response. The same class acts as the
 * factory listed in ReportCommandParser and, through MakeCommand, as the command instance that
 * holds Args.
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
    internal class ShimpentBrokerageProfitabilityCommand : BaseReportCommand, IReportCommand<ReportShimpentBrokerageProfitabilityResponse>
    {
        private const string NAME = "ShipmentBrokerageProfitability";

        /// <summary>
        /// Wraps the service call. The result is cast with 'as', so a null result or an object of
        /// another type becomes null and is replaced with the object built by
        /// ServiceHelper.PopulateNullResponse.
        /// </summary>
        private static ReportShimpentBrokerageProfitabilityResponse ReportShimpentBrokerageProfitability(ReportShimpentBrokerageProfitabilityRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ReportShimpentBrokerageProfitability(request)) as ReportShimpentBrokerageProfitabilityResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<ReportShimpentBrokerageProfitabilityResponse>();
            }

            return response;
        }

        public ReportShimpentBrokerageProfitabilityResponse GetReportInformation()
        {
            return ReportShimpentBrokerageProfitability(new ReportShimpentBrokerageProfitabilityRequest { Parameters = Args.ReportParameterInformationList });
        }

        /// <summary>
        /// Args must be set before this runs, since both branches read it. Success is set to true
        /// only when SQLite generation succeeds. A failed service response or a failed generation
        /// returns the new ReportResponse without a DatabasePath.
        /// </summary>
        public ReportResponse Execute()
        {
            var reportResponse = new ReportResponse();

            // A supplied data source takes priority, and the service is not called at all.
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

                    // Runs before GenerateDatabase, so any change it makes to ReportInfo reaches
                    // the database.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, data.ReportInfo);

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
        /// This is the key that ReportCommandParser.GetByName matches, and it is also passed to
        /// SqLiteHelper.GenerateDatabase.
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
            get { return typeof(ShimpentBrokerageProfitabilityCommand); }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Returns a new instance rather than this one, so the factory held in the parser's list
        /// never carries Args itself.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ShimpentBrokerageProfitabilityCommand { Args = args };
        }

    }
}
