/*
 * Produces the identification report as a SQLite database, only from data supplied in Args. It
 * never calls the back-office service, and it implements the non-generic IReportCommand because it
 * has no report information to fetch.
 */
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
    public class IdentificationReportCommand : BaseReportCommand, IReportCommand
    {
        private const string NAME = "IdentificationReport";

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            // Without a data source nothing is generated, and the response is returned as
            // constructed, with no database path.
            if (Args.HasDataSource)
            {
                var result = Helpers.SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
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

        /// <summary>
        /// The factory copies only the given args into a fresh command.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new IdentificationReportCommand { Args = args };
        }
    }
}
