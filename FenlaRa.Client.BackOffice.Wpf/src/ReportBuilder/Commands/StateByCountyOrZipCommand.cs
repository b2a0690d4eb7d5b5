/*
 * Builds the state-by-county-or-zip report by fetching it from the back-office service in pages of
 * 5000 rows, running the page requests in parallel, merging them onto the first response and
 * writing the result to a SQLite database. Execute first asks for page 1 together with a record
 * count and derives the page count from it. It then requests each page, and the merge and database
 * build happen only when every response succeeded. The paged GetReportInformation builds each
 * request from a fresh copy of the parameter list.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
	public class StateByCountyOrZipCommand : BaseReportCommand, IReportCommand<StateByCountyOrZipExtendedResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
	{
		private const string NAME = "StateByCountyOrZip";
		public ReportResponse Execute()
		{
			ReportResponse reportResponse = new ReportResponse();
			int take = 5000;
			StateByCountyOrZipExtendedResponse reportInformation = this.GetReportInformation(1, take, true);
			// Ceiling division: a RecordCount of 12001 gives 12001 / 5000 = 2 with remainder 2001,
			// so 3 pages; 10000 gives exactly 2; 0 gives 0 pages.
			int pageCount = (reportInformation.RecordCount % take == 0) ? (reportInformation.RecordCount / take) : (reportInformation.RecordCount / take + 1);
			// Pages run from 1 to pageCount inclusive. With zero pages the range is empty, so no
			// page requests run and the check below rests on the first response alone.
			IEnumerable<int> pages = Enumerable.Range(1, pageCount);
			// A ConcurrentBag collects the results because the parallel loop adds from several
			// threads; its enumeration order is not page order.
			ConcurrentBag<StateByCountyOrZipExtendedResponse> stateByCountyOrZipReportResponses = new ConcurrentBag<StateByCountyOrZipExtendedResponse>();
			Parallel.ForEach<int>(pages, delegate(int p)
			{
				stateByCountyOrZipReportResponses.Add(this.GetReportInformation(p, take, false));
			});
			// The merge runs only after the first response and every page response succeeded.
			if (reportInformation != null && reportInformation.Success && stateByCountyOrZipReportResponses.All((StateByCountyOrZipExtendedResponse x) => x != null && x.Success))
			{
				// The rows of every page response are appended to the first response's collection,
				// in the bag's order.
				reportInformation.ReportData.Collection.AddRange(stateByCountyOrZipReportResponses.SelectMany((StateByCountyOrZipExtendedResponse x) => x.ReportData.Collection));
				StateByCountyOrZipExtendedResponse stateByCountyOrZipExtendedResponse = reportInformation;
				stateByCountyOrZipExtendedResponse.ReportData.ReportParameterCollection = this.Args.ReportParameterInformationList;
				CsvHelper.HandleParameterIfExists<StateByCountyOrZipReportInformation>(this.Args.ReportParameterInformationList, stateByCountyOrZipExtendedResponse.ReportData.Collection);
				GenerateSqLiteDatabaseResponse generateSqLiteDatabaseResponse = SqLiteHelper.GenerateDatabase<StateByCountyOrZipExtendedResponse>(this.CommandName, stateByCountyOrZipExtendedResponse);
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
				return "StateByCountyOrZip";
			}
		}
		public Type CommandType
		{
			get
			{
				return typeof(StateByCountyOrZipCommand);
			}
		}
		public ReportArgs Args
		{
			get;
			set;
		}
		public ICommand<ReportResponse> MakeCommand(ReportArgs args)
		{
			return new StateByCountyOrZipCommand
			{
				Args = args
			};
		}
		/// <summary>
		/// Returns an empty response without any service call; Execute uses the paged overload
		/// instead.
		/// </summary>
		public StateByCountyOrZipExtendedResponse GetReportInformation()
		{
			return new StateByCountyOrZipExtendedResponse();
		}
		public StateByCountyOrZipExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
		{
			StateByCountyOrZipExtendedRequest stateByCountyOrZipReportRequest = new StateByCountyOrZipExtendedRequest();
			// Each call gets its own list from ToList, so the parallel requests never share one
			// parameter list object.
			stateByCountyOrZipReportRequest.Parameters = this.Args.ReportParameterInformationList.Clone<ReportParameterInformation>().ToList<ReportParameterInformation>();
			stateByCountyOrZipReportRequest.CurrentPage = currentPage;
			stateByCountyOrZipReportRequest.Take = take;
			stateByCountyOrZipReportRequest.GetRecordCount = getRecordCount;
			return StateByCountyOrZipCommand.StateByCountyOrZipReport(stateByCountyOrZipReportRequest);
		}
		private static StateByCountyOrZipExtendedResponse StateByCountyOrZipReport(StateByCountyOrZipExtendedRequest request)
		{
			return (new ServiceHelper().Call((IBackOfficeService service) => service.StateByCountyOrZipReport(request), false, null) as StateByCountyOrZipExtendedResponse) ?? ServiceHelper.PopulateNullResponse<StateByCountyOrZipExtendedResponse>();
		}
	}
}
