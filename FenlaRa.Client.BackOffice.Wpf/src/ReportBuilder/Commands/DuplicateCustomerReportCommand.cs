/*
 * Produces the duplicate-customer report as an SQLite database. The data comes from a data source
 * already in the arguments or from the back-office service. Execute chooses by Args.HasDataSource.
 * On the service path, GetReportInformation fetches the report, Execute attaches the argument
 * parameters to ReportData and passes them with its collection to CsvHelper.
 * SqLiteHelper.GenerateDatabase then writes everything under CommandName. Args must be set,
 * normally via MakeCommand, before Execute or GetReportInformation is called.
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
    internal class DuplicateCustomerReportCommand : BaseReportCommand, IReportCommand<DuplicateCustomerReportResponse>
    {
        private const string NAME = "DuplicateCustomer";

        private static DuplicateCustomerReportResponse DuplicateCustomerReport(DuplicateCustomerReportRequest request)
        {
            // The as cast returns null if the service result is null or of another type, in which
            // case PopulateNullResponse provides the result.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.DuplicateCustomerReport(request)) as DuplicateCustomerReportResponse;
            return response ?? ServiceHelper.PopulateNullResponse<DuplicateCustomerReportResponse>();
        }

        public DuplicateCustomerReportResponse GetReportInformation()
        {
            // ToList gives the request a list of its own, distinct from the Args list that Execute
            // later attaches to ReportData.
            return DuplicateCustomerReport(new DuplicateCustomerReportRequest { Parameters = Args.ReportParameterInformationList.Clone().ToList() });
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();

            if (Args.HasDataSource)
            {
                // Being dynamic, result has Success and DatabasePath resolved at run time from
                // whatever GenerateDatabase returns for the data source.
                dynamic result = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

                if (result.Success)
                {
                    response.Success = true;
                    response.DatabasePath = result.DatabasePath;
                }
            }
            else
            {
                var duplicateCustomerResponse = GetReportInformation();

                if (duplicateCustomerResponse != null && duplicateCustomerResponse.Success)
                {
                    var result = duplicateCustomerResponse;
                    // Setting the parameters and running CsvHelper first means the object passed
                    // to GenerateDatabase already contains both.
                    result.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, result.ReportData.Collection);
                    
                    var databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, result);

                    if (databaseResponse.Success)
                    {
                        response.Success = true;
                        response.DatabasePath = databaseResponse.DatabasePath;
                    }

                }
            }

            // When either branch fails, the response is returned as constructed, with Success and
            // DatabasePath not assigned.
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
        /// Serves as a factory: every call creates a new command holding args, leaving this
        /// instance as it was.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new DuplicateCustomerReportCommand()
            {
                Args = args
            };
        }
    }
}
