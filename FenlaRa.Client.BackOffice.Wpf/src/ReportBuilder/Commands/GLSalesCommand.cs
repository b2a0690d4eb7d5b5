/*
 * Produces the GL sales report as a SQLite database. It fetches the report from the back-office
 * service, attaches the Args parameters to the returned data, passes the rows to the CSV parameter
 * helper and writes the result under the command name. GetReportInformation can also be called
 * alone to fetch the report without building a database. Args must be set first, as MakeCommand
 * does.
 */
using System.Linq;
using System.Linq.Expressions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class GLSalesCommand : BaseReportCommand, IReportCommand<GLSalesReportResponse>
    {
        private const string NAME = "GLSales";

        private static GLSalesReportResponse GLSalesReport(GLSalesReportRequest request)
        {
            // A null or differently typed service result becomes the PopulateNullResponse object,
            // so the caller receives a GLSalesReportResponse.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GLSalesReport(request)) as GLSalesReportResponse ?? ServiceHelper.PopulateNullResponse<GLSalesReportResponse>();
        }

        public GLSalesReportResponse GetReportInformation()
        {
            return GLSalesReport(new GLSalesReportRequest()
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
                reportResult.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                // The helper runs after the parameters are attached and before the database is
                // written, so any change it makes to the collection ends up in the stored data.
                Helpers.CsvHelper.HandleParameterIfExists<GLSalesReportInformation>(Args.ReportParameterInformationList, reportResult.ReportData.Collection);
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
            return new GLSalesCommand { Args = args };
        }
    }
}
