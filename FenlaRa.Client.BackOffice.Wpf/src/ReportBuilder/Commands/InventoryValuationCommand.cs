/*
 * Runs the inventory valuation report. MakeCommand binds a new command to ReportArgs, and Execute
 * fetches the report through GetReportInformation. On a successful reply, Execute attaches the
 * parameters, lets CsvHelper act on the rows and writes a SQLite database under CommandName. Args
 * must be set first, since both methods read its parameter list.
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
    internal class InventoryValuationCommand : BaseReportCommand, IReportCommand<InventoryValuationReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
	  #region Constants

	  private const string NAME = "InventoryValuationReportExtended";

	  #endregion

	  #region Static Services

	  private static InventoryValuationReportResponse InventoryValuationReport( InventoryValuationReportRequest request )
	  {
		// The `as` cast turns both a null reply and a reply of another type into null, so both
		// fall through to PopulateNullResponse.
		InventoryValuationReportResponse response = new ServiceHelper().Call<IBackOfficeService>( service => service.InventoryValuationReport( request ) ) as InventoryValuationReportResponse;
		if ( response == null )
		{
		    response = ServiceHelper.PopulateNullResponse<InventoryValuationReportResponse>();
		}
		return response;
	  }

	  #endregion

	  public InventoryValuationReportResponse GetReportInformation()
	  {
		// ToList builds a new list for the request, so the list held in Args is not the one handed
		// to the service.
		return InventoryValuationReport( new InventoryValuationReportRequest {Parameters = Args.ReportParameterInformationList.Clone().ToList()} );
	  }

	  public ReportResponse Execute()
	  {
		ReportResponse response = new ReportResponse();
		InventoryValuationReportResponse serviceResponse = GetReportInformation();

		if ( IsGivenResponseSuccessful( serviceResponse ) )
		{
		    var inventoryValuationReportResponse = serviceResponse;

		    // The report data gets the caller's own parameter list, not the list sent in the
		    // request.
		    inventoryValuationReportResponse.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;

		    CsvHelper.HandleParameterIfExists( Args.ReportParameterInformationList, inventoryValuationReportResponse.ReportData.Collection );


		    // Success and DatabasePath are set only when the database is built; otherwise the
		    // caller gets a default ReportResponse.
		    GenerateSqLiteDatabaseResponse sqLiteResponse = SqLiteHelper.GenerateDatabase( CommandName , inventoryValuationReportResponse );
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
	  /// Each call returns a fresh command carrying the given args and leaves this instance
	  /// unchanged.
	  /// </summary>
	  public ICommand<ReportResponse> MakeCommand( ReportArgs args )
	  {
		return new InventoryValuationCommand
		{
		    Args = args
		};
	  }

	  #endregion
    }
}
