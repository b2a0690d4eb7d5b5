/*
 * Builds the SQLite database for the clear-checks preview from a data source already held in
 * ReportArgs, without calling any service. MakeCommand binds a new instance to the arguments.
 * Execute sets Success and DatabasePath only when Args has a data source and generation succeeds.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class ClearChecksPreviewCommand : BaseReportCommand, IReportCommand
    {
        private const string NAME = "ClearChecksPreview";

        public ReportResponse Execute()
        {
            var reportResponse = new ReportResponse();
            if (Args.HasDataSource)
            {
                // The result is dynamic, so Success and DatabasePath are looked up at run time,
                // not checked at compile time.
                dynamic databaseGenerationResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (databaseGenerationResponse.Success)
                {
                    reportResponse.Success = true;
                    reportResponse.DatabasePath = databaseGenerationResponse.DatabasePath;
                }
            }
            return reportResponse;
        }

        public String CommandName => NAME;

        public Type CommandType => GetType();

        public ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new ClearChecksPreviewCommand
            {
                Args = args
            };
        }
    }
}
