/*
 * Produces the driver trips report as a SQLite database. Execute writes data already held in Args
 * straight to the database. Otherwise it fetches the report from the back-office service through
 * GetReportInformation, attaches the parameters, runs the CSV parameter helper over the rows and
 * then writes the database. Args must be set before either method runs, as MakeCommand does.
 */
using System.Linq;
using System.Linq.Expressions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class DriverTripsReportCommand : BaseReportCommand, IReportCommand<DriverTripsReportResponse>
    {
        private const string NAME = "DriverTrips";

        private static DriverTripsReportResponse DriverTripsReport(DriverTripsReportRequest request)
        {
            // A result that is not a DriverTripsReportResponse casts to null, so the ?? swaps in
            // the response from PopulateNullResponse instead of returning null.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.DriverTripsReport(request)) as DriverTripsReportResponse ?? ServiceHelper.PopulateNullResponse<DriverTripsReportResponse>();
        }

        public DriverTripsReportResponse GetReportInformation()
        {
            return DriverTripsReport(new DriverTripsReportRequest()
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            // Success and DatabasePath are filled in only when database generation succeeds on
            // either path; otherwise the response is returned as constructed.
            var response = new ReportResponse();
            if (Args.HasDataSource)
            {
                var result = Helpers.SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
                }
            }
            else
            {
                var reportResponse = GetReportInformation();
                if (reportResponse != null && reportResponse.Success)
                {
                    var reportResult = reportResponse;
                    // The Args list itself, not the copy sent to the service, becomes the report's
                    // parameter collection that goes into the database.
                    reportResult.Report.ReportParameterCollection = Args.ReportParameterInformationList;
                    Helpers.CsvHelper.HandleParameterIfExists<DriverTripsReportInformation>(Args.ReportParameterInformationList,reportResult.Report.Collection);
                    var result = Helpers.SqLiteHelper.GenerateDatabase(CommandName, reportResult);
                    if (result.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = result.DatabasePath;
                    }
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
            return new DriverTripsReportCommand { Args = args };
        }
    }
}
