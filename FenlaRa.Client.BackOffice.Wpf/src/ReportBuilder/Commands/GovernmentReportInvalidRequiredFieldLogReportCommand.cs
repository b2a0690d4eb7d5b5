/*
 * Builds the report of invalid required-field log entries for government reports by asking the
 * back-office service for the data and writing it into a SQLite database. MakeCommand creates a
 * fresh instance carrying the caller's ReportArgs. Execute then calls GetReportInformation, which
 * wraps the parameter list in a request and sends it through ServiceHelper. Args must be set
 * before Execute or GetReportInformation is called, since both read its parameter list.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using System;
namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
	public class GovernmentReportInvalidRequiredFieldLogReportCommand : BaseReportCommand, IReportCommand<GetGovernmentReportInvalidRequiredFieldLogReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
	{
		private const string NAME = "GovernmentReportInvalidRequiredFieldLogReport";
		public ReportArgs Args
		{
			get;
			set;
		}
		/// <summary>
		/// The name passed to SqLiteHelper.GenerateDatabase in Execute.
		/// </summary>
		public string CommandName
		{
			get
			{
				return "GovernmentReportInvalidRequiredFieldLogReport";
			}
		}
		public Type CommandType
		{
			get
			{
				return typeof(GovernmentReportInvalidRequiredFieldLogReportCommand);
			}
		}
		/// <summary>
		/// Success and DatabasePath are copied into the result only when both the service call and
		/// the database build succeed; otherwise the ReportResponse is returned as constructed.
		/// </summary>
		public ReportResponse Execute()
		{
			ReportResponse reportResponse = new ReportResponse();
			GetGovernmentReportInvalidRequiredFieldLogReportResponse reportInformation = this.GetReportInformation();
			if (reportInformation != null && reportInformation.Success)
			{
				GetGovernmentReportInvalidRequiredFieldLogReportResponse responseReport = reportInformation;
				// Runs before GenerateDatabase, so any change CsvHelper makes to the ticket head
				// rows is part of what gets written.
				CsvHelper.HandleParameterIfExists<GovernmentReportInvalidRequiredFieldLogReportInformation>(this.Args.ReportParameterInformationList, responseReport.TicketHeadCollection);
				GenerateSqLiteDatabaseResponse generateSqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase<GetGovernmentReportInvalidRequiredFieldLogReportResponse>(this.CommandName, responseReport);
				if (generateSqLiteDatabaseResponse.Success)
				{
					reportResponse.Success = true;
					reportResponse.DatabasePath = generateSqLiteDatabaseResponse.DatabasePath;
				}
			}
			return reportResponse;
		}
		public GetGovernmentReportInvalidRequiredFieldLogReportResponse GetReportInformation()
		{
			GetGovernmentReportInvalidRequiredFieldLogReportRequest request = new GetGovernmentReportInvalidRequiredFieldLogReportRequest();
			// The request carries the Args list object itself, not a copy.
			request.Parameters = this.Args.ReportParameterInformationList;
			return GovernmentReportInvalidRequiredFieldLogReportCommand.GetGovernmentReportInvalidRequiredFieldLogReport(request);
		}
		private static GetGovernmentReportInvalidRequiredFieldLogReportResponse GetGovernmentReportInvalidRequiredFieldLogReport(GetGovernmentReportInvalidRequiredFieldLogReportRequest request)
		{
			// If Call returns null or an object of another type, the as-cast yields null and the
			// response from PopulateNullResponse is returned in its place.
			return (new ServiceHelper().Call((IBackOfficeService service) => service.GetGovernmentReportInvalidRequiredFieldLogReport(request), false, null) as GetGovernmentReportInvalidRequiredFieldLogReportResponse) ?? ServiceHelper.PopulateNullResponse<GetGovernmentReportInvalidRequiredFieldLogReportResponse>();
		}
		/// <summary>
		/// Acts as a factory: the instance it is called on needs no Args, and each call returns a
		/// new command bound to the given args.
		/// </summary>
		public ICommand<ReportResponse> MakeCommand(ReportArgs args)
		{
			return new GovernmentReportInvalidRequiredFieldLogReportCommand
			{
				Args = args
			};
		}
	}
}
