/*
 * Runs the month-to-date shipments by inventory report. MakeCommand binds ReportArgs, and
 * GetReportInformation calls the back-office service. On a successful reply, Execute lets
 * CsvHelper act on ReportData and writes the reply to a SQLite database named by CommandName. Args
 * must be set beforehand because both methods read its parameter list.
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
using FenlaRa.Client.Helpers.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    internal class MtdShipmentsByInventoryCommand : BaseReportCommand, IReportCommand<ShipmentsMtdByInventoryReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
	  #region Constants

	  private const string NAME = "MtdShipmentsExtended";

	  #endregion

	  #region Static Services

	  private static ShipmentsMtdByInventoryReportResponse ShipmentsMtdByInventoryReport( ShipmentsMtdByInventoryReportRequest request )
	  {
		// A null reply or one not of this response type becomes null through `as` and is replaced
		// by PopulateNullResponse.
		ShipmentsMtdByInventoryReportResponse response = new ServiceHelper().Call<IBackOfficeService>( service => service.ShipmentsMtdByInventoryReport( request ) ) as ShipmentsMtdByInventoryReportResponse;
		if ( response == null )
		{
		    response = ServiceHelper.PopulateNullResponse<ShipmentsMtdByInventoryReportResponse>();
		}
		return response;
	  }

	  #endregion

	  public ShipmentsMtdByInventoryReportResponse GetReportInformation()
	  {
		// The request receives the same parameter list object that Args holds, not a new list.
		return ShipmentsMtdByInventoryReport( new ShipmentsMtdByInventoryReportRequest {Parameters = Args.ReportParameterInformationList} );
	  }

	  public ReportResponse Execute()
	  {
		ReportResponse response = new ReportResponse();
		ShipmentsMtdByInventoryReportResponse serviceResponse = GetReportInformation();

		if ( IsGivenResponseSuccessful( serviceResponse ) )
		{
		    var shipmentsMtdByInventoryReportResponse = serviceResponse;

		    // Here CsvHelper acts on ReportData itself, since this reply has no nested collection
		    // used by the other commands.
		    CsvHelper.HandleParameterIfExists( Args.ReportParameterInformationList, shipmentsMtdByInventoryReportResponse.ReportData );


		    GenerateSqLiteDatabaseResponse sqLiteResponse = SqLiteHelper.GenerateDatabase( CommandName , shipmentsMtdByInventoryReportResponse );
		    // Without a built database the response keeps Success at its default and has no
		    // DatabasePath.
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
	  /// Returns a new command per call, so this instance's Args is left untouched.
	  /// </summary>
	  public ICommand<ReportResponse> MakeCommand( ReportArgs args )
	  {
		return new MtdShipmentsByInventoryCommand
		{
		    Args = args
		};
	  }

	  #endregion
    }
}
