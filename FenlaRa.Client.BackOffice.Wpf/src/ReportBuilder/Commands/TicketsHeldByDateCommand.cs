/*
 * Builds a SQLite database for the held-tickets-by-date report. The data comes either from a data
 * source already held in the args or from paged calls to the back office service. On the paged
 * path, Execute first asks for page 1 together with the total record count and works out how many
 * pages of 5000 rows that means. It fetches those pages in parallel and appends their rows to the
 * first response. The combined response gets the report parameters attached, is passed through
 * CsvHelper and is written by SqLiteHelper, whose database path is returned on success.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
  internal class TicketsHeldByDateCommand : BaseReportCommand, IReportCommand<GetHeldTicketByDateExtendedResponse>
  {
    
    #region Fields
    private const string NAME = "HeldTicketByDateExtended";
    #endregion

    #region Implementation of ICommand<out ReportResponse>
    public string CommandName
    {
      get { return NAME; }
    }

    public Type CommandType
    {
      get { throw new NotImplementedException(); }
    }

    public ReportArgs Args { get; set; }
    

    public ReportResponse Execute()
    {
      var csvResponse = new ReportResponse();

      if (Args.HasDataSource)
      {
        dynamic sqLiteResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

        if (sqLiteResponse.Success)
        {
          csvResponse.Success = true;
          csvResponse.DatabasePath = sqLiteResponse.DatabasePath;
        }
      }
      else
      {
        // Page size for each service request, and the divisor for the page count below.
        const int take = 5000;
        var response = GetReportInformation(1, take, true);
        // Ceiling division of RecordCount by take: 12001 records give 2 full pages plus a
        // remainder, so 3. 10000 records give exactly 2. 0 records give 0, so the range below is
        // empty and no parallel calls are made.
        int totalPages = response.RecordCount % take == 0 ? response.RecordCount / take : response.RecordCount / take + 1;
        var iterations = Enumerable.Range(1, totalPages);
        // Pages are fetched concurrently, so a thread-safe bag collects them. The bag does not
        // enumerate in page order, so the rows appended below need not follow page order.
        var heldTicketByDateReportResponses = new ConcurrentBag<GetHeldTicketByDateExtendedResponse>();
        Parallel.ForEach(iterations, p =>
        {
          // getRecordCount is false here because the count was already taken by the first request.
          heldTicketByDateReportResponses.Add(GetReportInformation(p, take, false));
        });

        // Rows from every fetched page are added to the first response, which becomes the one
        // object written to the database.
        response.HeldTicketsInfo.Collection.AddRange(heldTicketByDateReportResponses.SelectMany(x => x.HeldTicketsInfo.Collection));

        if (response != null && response.Success)
        {
          response.HeldTicketsInfo.ReportParameterCollection = Args.ReportParameterInformationList;
          CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, response.HeldTicketsInfo.Collection);
          GenerateSqLiteDatabaseResponse insertResponse = SqLiteHelper.GenerateDatabase(CommandName, response);
          if (insertResponse.Success)
          {
            csvResponse.Success = true;
            csvResponse.DatabasePath = insertResponse.DatabasePath;
          }
        }
      }
      return csvResponse;
    }
    
    #endregion

    public ICommand<ReportResponse> MakeCommand(ReportArgs args)
    {
        return new TicketsHeldByDateCommand
        {
            Args = args
        };
    }

    public GetHeldTicketByDateExtendedResponse GetReportInformation()
    {
        // Returns an empty response without calling the service; Execute uses the paged overload
        // instead.
        return new GetHeldTicketByDateExtendedResponse();
    }

    public GetHeldTicketByDateExtendedResponse GetReportInformation(int currentPage, int take, bool getRecordCount)
    {
      var request = new GetHeldTicketByDateExtendedRequest
                      {
                        Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                        CurrentPage = currentPage,
                        Take = take,
                        GetRecordCount = getRecordCount
                      };
      var response = HeldTicketsInfo(request);
      return response;
    }

    private static GetHeldTicketByDateExtendedResponse HeldTicketsInfo(GetHeldTicketByDateExtendedRequest request)
    {
      // The as cast gives null for a null or differently typed result, which PopulateNullResponse
      // then replaces.
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetHeldTicketByDate(request)) as GetHeldTicketByDateExtendedResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetHeldTicketByDateExtendedResponse>();
      }
      return response;
    }
    
  }
}
