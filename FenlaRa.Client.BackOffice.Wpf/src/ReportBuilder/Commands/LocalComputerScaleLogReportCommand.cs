/*
 * Produces the local computer scale log report as a SQLite database, either from data already
 * supplied in the ReportArgs or from the back-office service. Execute picks the path by
 * Args.HasDataSource. On the service path, GetReportInformation sends a copy of the parameter
 * list, and the original list is then attached to the response before the database is built. The
 * success flag and database path come back in a ReportResponse.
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
	internal class LocalComputerScaleLogReportCommand : BaseReportCommand, IReportCommand<LocalComputerScaleLogReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
	{
		private const string NAME = "LocalComputerScaleLog";
		private static LocalComputerScaleLogReportResponse LocalComputerScaleLogReport(LocalComputerScaleLogReportRequest request)
		{
			return (new ServiceHelper().Call((IBackOfficeService service) => service.LocalComputerScaleLogReport(request), false, null) as LocalComputerScaleLogReportResponse) ?? ServiceHelper.PopulateNullResponse<LocalComputerScaleLogReportResponse>();
		}
		public LocalComputerScaleLogReportResponse GetReportInformation()
		{
			// Clone followed by ToList gives the request its own list object, so the request never
			// holds the same list as Args.
			LocalComputerScaleLogReportRequest request = new LocalComputerScaleLogReportRequest
			{
				Parameters = this.Args.ReportParameterInformationList.Clone<ReportParameterInformation>().ToList<ReportParameterInformation>()
			};
			return LocalComputerScaleLogReportCommand.LocalComputerScaleLogReport(request);
		}
		public ReportResponse Execute()
		{
			ReportResponse reportResponse = new ReportResponse();
			// When a data source is present no service call is made, and neither the parameter
			// collection nor the CsvHelper step is applied to it.
			if (this.Args.HasDataSource)
			{
				// The result is dynamic, so Success and DatabasePath are resolved at run time, and
				// a result lacking either member throws a binder exception.
				dynamic databaseResponse = SqLiteHelper.GenerateDatabase(this.CommandName, this.Args.DataSource);
				if (databaseResponse.Success)
				{
					reportResponse.Success = true;
					reportResponse.DatabasePath = databaseResponse.DatabasePath;
				}
			}
			else
			{
				LocalComputerScaleLogReportResponse reportInformation = this.GetReportInformation();
				if (reportInformation != null && reportInformation.Success)
				{
					LocalComputerScaleLogReportResponse responseReport = reportInformation;
					// The response receives the Args parameter list itself, while the request was
					// sent a copy.
					responseReport.LocalComputerScaleReport.ReportParameterCollection = this.Args.ReportParameterInformationList;
					CsvHelper.HandleParameterIfExists<LocalComputerScaleLogReportInformation>(this.Args.ReportParameterInformationList, responseReport.LocalComputerScaleReport.Collection);
					GenerateSqLiteDatabaseResponse generateSqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase<LocalComputerScaleLogReportResponse>(this.CommandName, responseReport);
					if (generateSqLiteDatabaseResponse.Success)
					{
						reportResponse.Success = true;
						reportResponse.DatabasePath = generateSqLiteDatabaseResponse.DatabasePath;
					}
				}
			}
			return reportResponse;
		}
		public string CommandName
		{
			get
			{
				return "LocalComputerScaleLog";
			}
		}
		public Type CommandType
		{
			get
			{
				return typeof(LocalComputerScaleLogReportCommand);
			}
		}
		public ReportArgs Args
		{
			get;
			set;
		}
		public ICommand<ReportResponse> MakeCommand(ReportArgs args)
		{
			return new LocalComputerScaleLogReportCommand
			{
				Args = args
			};
		}
	}
}
