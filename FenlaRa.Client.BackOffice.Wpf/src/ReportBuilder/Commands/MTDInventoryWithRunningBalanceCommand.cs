/*
 * Runs the month-to-date inventory transactions report with running balance. MakeCommand binds
 * ReportArgs, and GetReportInformation calls the back-office service. On success, Execute lets
 * CsvHelper act on the MTDInvTranswBalance data and writes a SQLite database named by CommandName.
 * The caller's parameter list is not attached to the returned data here.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class MTDInventoryWithRunningBalanceCommand : BaseReportCommand, IReportCommand<GetMTDInvTranswithBalanceReportResponse>, ICommand<ReportResponse>, ICommandFactory<ReportArgs, ReportResponse>
    {
	  #region Constants

	  private const string NAME = "MTDInvTranswithBalanceExtended";

	  #endregion

	  #region Static Services

	  private static GetMTDInvTranswithBalanceReportResponse GetMTDInvTranswithBalanceReport( GetMTDInvTranswithBalanceReportRequest request )
	  {
		// The `as` cast means a null or mismatched reply is replaced by PopulateNullResponse
		// below.
		GetMTDInvTranswithBalanceReportResponse response = new ServiceHelper().Call<IBackOfficeService>( service => service.MTDInvTranswBalance( request ) ) as GetMTDInvTranswithBalanceReportResponse;
		if ( response == null )
		{
		    response = ServiceHelper.PopulateNullResponse<GetMTDInvTranswithBalanceReportResponse>();
		}
		return response;
	  }

	  #endregion

	  public GetMTDInvTranswithBalanceReportResponse GetReportInformation()
	  {
		// Unlike the copying commands, this passes the Args parameter list object itself into the
		// request.
		return GetMTDInvTranswithBalanceReport( new GetMTDInvTranswithBalanceReportRequest {Parameters = Args.ReportParameterInformationList} );
	  }

	  public ReportResponse Execute()
	  {
		ReportResponse response = new ReportResponse();
		GetMTDInvTranswithBalanceReportResponse serviceResponse = GetReportInformation();

		if ( IsGivenResponseSuccessful( serviceResponse ) )
		{
		    var mTDInvTranswithBalanceReportResponse = serviceResponse;

		    // CsvHelper gets the MTDInvTranswBalance member of the reply rather than a nested
		    // report collection.
		    CsvHelper.HandleParameterIfExists( Args.ReportParameterInformationList, mTDInvTranswithBalanceReportResponse.MTDInvTranswBalance );


		    // The database is built from the whole service reply, keyed by the command's NAME.
		    GenerateSqLiteDatabaseResponse sqLiteResponse = SqLiteHelper.GenerateDatabase( CommandName , mTDInvTranswithBalanceReportResponse );
		    // Only a successful database build marks the response successful and sets its path;
		    // otherwise Execute returns a default response.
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
	  /// Each call creates a separate command bound to the given args.
	  /// </summary>
	  public ICommand<ReportResponse> MakeCommand( ReportArgs args )
	  {
		return new MTDInventoryWithRunningBalanceCommand
		{
		    Args = args
		};
	  }

	  #endregion
    }
}
