/*
 * Builds the detailed closed drawer report as a SQLite database file and returns that file's path.
 * When Args holds a data source, Execute builds the database from it directly. Otherwise it
 * fetches the report from the back-office service using the report parameters, attaches those
 * parameters to the returned report, passes them to CsvHelper with the report rows, and generates
 * the database from the full response. Args must be assigned before Execute, usually via
 * MakeCommand.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class DetailedClosedDrawerCommand : BaseReportCommand, IReportCommand<GetInnerClosedDrawerReportResponse>
    {
        /// <summary>
        /// Exposed as CommandName and given to SqLiteHelper as the database name on both routes.
        /// </summary>
        private const string NAME = "DetailedClosedDrawerExtended";

        private static GetInnerClosedDrawerReportResponse InnerReportClosedDrawer(
            GetInnerClosedDrawerReportRequest request)
        {
            // The "as" cast yields null for a null result or a result of any other type.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.InnerReportClosedDrawer(request),
                    false) as GetInnerClosedDrawerReportResponse;

            // Such a null is replaced by PopulateNullResponse's object, so GetReportInformation
            // returns an object rather than null.
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetInnerClosedDrawerReportResponse>();
            }

            return response;
        }

        public GetInnerClosedDrawerReportResponse GetReportInformation()
        {
            // Sends the parameter list after running it through Clone(), and reads Args, which
            // therefore must be set.
            return InnerReportClosedDrawer(new GetInnerClosedDrawerReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            // Marked successful, with a path, only when a database is generated.
            var reportResponse = new ReportResponse();

            // With a data source already supplied, the service is never called.
            if (Args.HasDataSource)
            {
                var databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (databaseResponse.Success)
                {
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = databaseResponse.DatabasePath;
                }
            }
            else
            {
                var serviceResponse = GetReportInformation();
                // A failed or null service result falls through and returns the unsuccessful
                // default.
                if (serviceResponse != null && serviceResponse.Success)
                {
                    var outerResponse = serviceResponse;
                    // Stores the caller's original parameter list on the report so it is written
                    // into the database.
                    outerResponse.InnerReportClosedDrawer.ReportParameterCollection = Args.ReportParameterInformationList;

                    // Must run before GenerateDatabase for any change it makes to the collection
                    // to be saved.
                    CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, 
                        outerResponse.InnerReportClosedDrawer.Collection);

                    var databaseResponse =
                        SqLiteHelper.GenerateDatabase<GetInnerClosedDrawerReportResponse>(CommandName, outerResponse);

                    if (databaseResponse.Success)
                    {
                        reportResponse.Success = true;
                        reportResponse.DatabasePath = databaseResponse.DatabasePath;
                    }
                }
            }

            return reportResponse;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            // Always throws NotSupportedException.
            get { throw new NotSupportedException(); }
        }

        public ReportArgs Args { get; set; }
        /// <summary>
        /// Creates a new command carrying args; the current instance keeps its own Args.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new DetailedClosedDrawerCommand
            {
                Args = args
            };
        }
    }
}
