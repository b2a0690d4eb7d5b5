/*
 * Runs the invoice summary report. MakeCommand binds a new command to ReportArgs, and Execute
 * requests the report through GetReportInformation. On a successful reply, Execute copies the
 * caller's parameters onto the data, lets CsvHelper act on the collection and builds a SQLite
 * database named by CommandName. Args must be set before either method runs.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using System.Linq;
using FenlaRa.Client.Helpers.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class InvoiceSummaryCommand : BaseReportCommand, IReportCommand<InvoiceSummaryReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
	  #region Constants

	  private const string NAME = "InvoiceSummaryExtended";

	  #endregion

	  #region Static Services

	  private static InvoiceSummaryReportResponse InvoiceSummaryReport( InvoiceSummaryReportRequest request )
	  {
		// The `as` cast makes a null or wrongly typed reply null, and the check below swaps in
		// PopulateNullResponse's result.
		InvoiceSummaryReportResponse response = new ServiceHelper().Call<IBackOfficeService>( service => service.InvoiceSummaryReport( request ) ) as InvoiceSummaryReportResponse;
		if ( response == null )
		{
		    response = ServiceHelper.PopulateNullResponse<InvoiceSummaryReportResponse>();
		}
		return response;
	  }

	  #endregion

	  public InvoiceSummaryReportResponse GetReportInformation()
	  {
		// The request carries a new list from ToList rather than the list object held in Args.
		return InvoiceSummaryReport( new InvoiceSummaryReportRequest {Parameters = Args.ReportParameterInformationList.Clone().ToList()} );
	  }

	  public ReportResponse Execute()
	  {
		ReportResponse response = new ReportResponse();
		InvoiceSummaryReportResponse serviceResponse = GetReportInformation();

		if ( IsGivenResponseSuccessful( serviceResponse ) )
		{
		    var invoiceSummaryReportResponse = serviceResponse;

		    // The data is given back the original parameter list from Args, not the list sent to
		    // the service.
		    invoiceSummaryReportResponse.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;

		    CsvHelper.HandleParameterIfExists( Args.ReportParameterInformationList, invoiceSummaryReportResponse.ReportData.Collection );


		    // The database is built only after the parameter list and CSV step have run on the
		    // data, so both reach the database step.
		    GenerateSqLiteDatabaseResponse sqLiteResponse = SqLiteHelper.GenerateDatabase( CommandName , invoiceSummaryReportResponse );
		    // A failed database build leaves Success at its default and no DatabasePath, the same
		    // as a failed service call.
		    if ( sqLiteResponse.Success )
		    {
			  response.Success = true;
			  response.DatabasePath = sqLiteResponse.DatabasePath;
		    }
		}

		return response;
	  }
	  #region Overrides of BaseCommand<string>

	  public string CommandName { get { return NAME; } }

	  public Type CommandType
	  {
		get { throw new NotImplementedException(); }
	  }

	  public ReportArgs Args { get; set; }

	  /// <summary>
	  /// The factory returns a new command per call, so each run keeps its own Args.
	  /// </summary>
	  public ICommand<ReportResponse> MakeCommand( ReportArgs args )
	  {
		return new InvoiceSummaryCommand
		{
		    Args = args
		};
	  }

	  #endregion
    }
}
