/*
 * Builds the service agreement report as a SQLite database. Execute asks the back-office service
 * for the report through GetReportInformation, attaches the caller's parameters to it, passes its
 * rows to CsvHelper and writes the response with SqLiteHelper. The database is named by
 * CommandName, which differs from the class name.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;
using System;
namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
	public class ServiceAgreementReportCommand : BaseReportCommand, IReportCommand<ServiceAgreementReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
	{
		private const string NAME = "ServiceAgreementExtended";
		/// <summary>
		/// A null or wrongly typed result from Call becomes the response made by
		/// PopulateNullResponse.
		/// </summary>
		private static ServiceAgreementReportResponse ServiceAgreementReport(ServiceAgreementReportRequest request)
		{
			return (new ServiceHelper().Call((IBackOfficeService service) => service.ServiceAgreementReport(request), false, null) as ServiceAgreementReportResponse) ?? ServiceHelper.PopulateNullResponse<ServiceAgreementReportResponse>();
		}
		public ServiceAgreementReportResponse GetReportInformation()
		{
			ServiceAgreementReportRequest request = new ServiceAgreementReportRequest();
			request.Parameters = this.Args.ReportParameterInformationList;
			return ServiceAgreementReportCommand.ServiceAgreementReport(request);
		}
		/// <summary>
		/// A failed or missing service response, or a failed database build, leaves the returned
		/// ReportResponse as constructed, with no path set.
		/// </summary>
		public ReportResponse Execute()
		{
			ReportResponse reportResponse = new ReportResponse();
			ServiceAgreementReportResponse reportInformation = this.GetReportInformation();
			if (reportInformation != null && reportInformation.Success)
			{
				ServiceAgreementReportResponse serviceAgreementReportResponse = reportInformation;
				// The same list object that was sent in the request is stored on the report before
				// the database is built.
				serviceAgreementReportResponse.Report.ReportParameterCollection = this.Args.ReportParameterInformationList;
				CsvHelper.HandleParameterIfExists<ServiceAgreementReportInformation>(this.Args.ReportParameterInformationList, serviceAgreementReportResponse.Report.Collection);
				GenerateSqLiteDatabaseResponse generateSqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase<ServiceAgreementReportResponse>(this.CommandName, serviceAgreementReportResponse);
				if (generateSqLiteDatabaseResponse.Success)
				{
					reportResponse.Success = true;
					reportResponse.DatabasePath = generateSqLiteDatabaseResponse.DatabasePath;
				}
			}
			return reportResponse;
		}
		public string CommandName
		{
			get
			{
				return "ServiceAgreementExtended";
			}
		}
		public Type CommandType
		{
			get
			{
				return typeof(ServiceAgreementReportCommand);
			}
		}
		public ReportArgs Args
		{
			get;
			set;
		}
		/// <summary>
		/// Factory method: returns a new command bound to args and leaves the instance it is called
		/// on unchanged.
		/// </summary>
		public ICommand<ReportResponse> MakeCommand(ReportArgs args)
		{
			return new ServiceAgreementReportCommand
			{
				Args = args
			};
		}
	}
}
