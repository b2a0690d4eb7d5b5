/*
 * Produces the EZCash payment report as a SQLite database. Unlike the driver trips command it has
 * no data source path. Execute always asks the back-office service for the report through
 * GetReportInformation, attaches the Args parameters, runs the CSV parameter helper over the rows
 * and writes the database under the command name.
 */
using System.Linq;
using System.Linq.Expressions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class EZCashPaymentCommand : BaseReportCommand, IReportCommand<EZCashPaymentReportResponse>
    {
        private const string NAME = "EZCashPayment";

        private static EZCashPaymentReportResponse EZCashPaymentReport(EZCashPaymentReportRequest request)
        {
            // The as cast yields null for a null result or any other result type, and the ?? then
            // substitutes the response built by PopulateNullResponse.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.EZCashPaymentReport(request)) as EZCashPaymentReportResponse ?? ServiceHelper.PopulateNullResponse<EZCashPaymentReportResponse>();
        }

        public EZCashPaymentReportResponse GetReportInformation()
        {
            return EZCashPaymentReport(new EZCashPaymentReportRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            var reportResponse = GetReportInformation();
            if (reportResponse != null && reportResponse.Success)
            {
                var reportResult = reportResponse;
                // Here the report data sits under EZCashPayment. The Args list is attached so that
                // the parameters travel into the generated database.
                reportResult.EZCashPayment.ReportParameterCollection = Args.ReportParameterInformationList;
                Helpers.CsvHelper.HandleParameterIfExists<EZCashPaymentReportInformation>(Args.ReportParameterInformationList, reportResult.EZCashPayment.Collection);
                // If generation fails, Success and DatabasePath stay as the new ReportResponse had
                // them.
                var result = Helpers.SqLiteHelper.GenerateDatabase(CommandName, reportResult);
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
            get 
            {
                return NAME;
            } 
        }

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new EZCashPaymentCommand { Args = args };
        }
    }
}
