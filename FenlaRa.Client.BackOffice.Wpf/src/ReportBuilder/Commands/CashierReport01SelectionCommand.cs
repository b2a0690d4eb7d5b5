/*
 * Produces the cashier report as an SQLite database from data fetched through the back-office
 * service. Execute has no data-source branch, so every run calls GetReportInformation. On success
 * it attaches the argument parameters to ReportItems and passes them with its collection to
 * CsvHelper. SqLiteHelper.GenerateDatabase then writes the result under CommandName. Args must be
 * set, normally through MakeCommand, before Execute runs.
 */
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
    internal class CashierReport01SelectionCommand : BaseReportCommand, IReportCommand<CashierReport01SelectionResponse>
    {
        private const string NAME = "CashierReport01Extended";

        private static CashierReport01SelectionResponse CashierReport01Selection(CashierReport01SelectionRequest request)
        {
            // A null or differently typed service result makes the as cast give null, and
            // PopulateNullResponse supplies the fallback.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.CashierReport01Selection(request)) as CashierReport01SelectionResponse;
            return response ?? ServiceHelper.PopulateNullResponse<CashierReport01SelectionResponse>();
        }

        public CashierReport01SelectionResponse GetReportInformation()
        {
            // The request gets a new list from ToList, while Execute assigns the Args list itself
            // to ReportItems.
            return CashierReport01Selection(new CashierReport01SelectionRequest { Parameters = Args.ReportParameterInformationList.Clone().ToList() });
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            
            var buyingActivityResponse = GetReportInformation();

            if (buyingActivityResponse != null && buyingActivityResponse.Success)
            {
                var result = buyingActivityResponse;
                // These steps come before GenerateDatabase so the result it receives already holds
                // the parameters and the collection as CsvHelper leaves it.
                result.ReportItems.ReportParameterCollection = Args.ReportParameterInformationList;
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, result.ReportItems.Collection);

                var databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, result);

                if (databaseResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = databaseResponse.DatabasePath;
                }
            }

            // On a failed service call or database step, the response is returned as constructed.
            return response;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public System.Type CommandType
        {
            get { return GetType(); }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Each call yields a fresh command carrying args; this instance keeps its own Args.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new CashierReport01SelectionCommand()
            {
                Args = args
            };
        }
    }
}
