/*
 * Produces the buying-activity report as an SQLite database. The data comes either from a data
 * source already held in the arguments or from a call to the back-office service. Execute picks
 * the path from Args.HasDataSource. On the service path it calls GetReportInformation, attaches
 * the argument parameters to the returned report and passes them with its collection to CsvHelper.
 * It then hands the result to SqLiteHelper.GenerateDatabase under CommandName. Args must be set,
 * normally through MakeCommand, before Execute or GetReportInformation runs, or the first Args
 * access throws.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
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
    internal class BuyingActivityCommand : BaseReportCommand, IReportCommand<BuyingActivityReportResponse>
    {
        private const string NAME = "BuyingActivityExtended";

        private static BuyingActivityReportResponse BuyingActivity(BuyingActivityReportRequest request)
        {
            // The as cast yields null when the service result is null or not a
            // BuyingActivityReportResponse, and PopulateNullResponse then supplies the value
            // returned instead.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.BuyingActivityReport(request)) as BuyingActivityReportResponse;
            return response ?? ServiceHelper.PopulateNullResponse<BuyingActivityReportResponse>();
        }

        public BuyingActivityReportResponse GetReportInformation()
        {
            // ToList builds a new list for the request, whereas Execute later assigns the Args
            // list itself to the returned report.
            return BuyingActivity(new BuyingActivityReportRequest {Parameters = Args.ReportParameterInformationList.Clone().ToList()});
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            if (Args.HasDataSource)
            {
                // result is dynamic, so Success and DatabasePath are bound at run time against
                // whatever GenerateDatabase returns for the data-source argument.
                dynamic result = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
                }
            }
            else
            {
                var buyingActivityResponse = GetReportInformation();

                if (buyingActivityResponse != null && buyingActivityResponse.Success)
                {
                    var result = buyingActivityResponse;
                    // Both steps run before GenerateDatabase, so the object it receives already
                    // carries the parameters and the collection as left by CsvHelper.
                    result.BuyingActivityReport.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, result.BuyingActivityReport.Collection);

                    var databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, result);

                    if (databaseResponse.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = databaseResponse.DatabasePath;
                    }
                }
            }

            // If either path fails, the response goes back as constructed, with Success and
            // DatabasePath never assigned.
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
        /// Acts as a factory: each call returns a new command bound to args and leaves this
        /// instance untouched.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new BuyingActivityCommand()
            {
                Args = args
            };
        }
    }
}
