/*
 * Builds the commodity list report as a database file and returns where it was written. Execute
 * takes one of two routes: a data source already held in Args goes straight to
 * SqLiteHelper.GenerateDatabase, or else the data is fetched from the back office service through
 * GetReportInformation, the report parameters are attached, CsvHelper runs over the line items,
 * and the database is generated. MakeCommand produces a fresh instance carrying the given
 * ReportArgs, which the other members read.
 */
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands;

internal class CommodityListCommand : BaseReportCommand, IReportCommand<GetCommodityReportResponse>
{
    private const string NAME = "CommodityListExtended";

    /// <summary>
    /// The as cast gives null both when the service returns null and when it returns another type;
    /// either way the PopulateNullResponse result is returned instead.
    /// </summary>
    private static GetCommodityReportResponse GetCommodityReport(GetCommodityReportRequest request)
    {
        var response = new ServiceHelper()
            .Call<IBackOfficeService>(service => service.GetCommodityReport(request)) as GetCommodityReportResponse;

        if (response is null)
        {
            response = ServiceHelper.PopulateNullResponse<GetCommodityReportResponse>();
        }

        return response;
    }

    /// <summary>
    /// Args must already be set, since a null Args throws NullReferenceException here.
    /// </summary>
    public GetCommodityReportResponse GetReportInformation() =>
        GetCommodityReport(new GetCommodityReportRequest
        {
            Parameters = Args.ReportParameterInformationList.Clone().ToList()
        });


    public ReportResponse Execute()
    {
        ReportResponse response = new();

        // When the caller supplied the data, no service call is made.
        if (Args.HasDataSource)
        {
            // With dynamic, Success and DatabasePath are looked up at run time on whatever
            // GenerateDatabase returns.
            dynamic sqlResult = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);

            if (sqlResult.Success)
            {
                response.Success = true;
                response.DatabasePath = sqlResult.DatabasePath;
            }
        }
        else
        {
            var reportDataResponse = GetReportInformation();

            if (reportDataResponse is not null && reportDataResponse.Success)
            {
                var resultData = reportDataResponse;
                // Set before GenerateDatabase so that the parameter list is part of the data it
                // receives.
                resultData.CommodityLineItems.ReportParameterCollection = Args.ReportParameterInformationList;
                CsvHelper.HandleParameterIfExists<CommodityReportInformation>(Args.ReportParameterInformationList,
                    resultData.CommodityLineItems.Collection);
                var sqlResult = SqLiteHelper.GenerateDatabase(CommandName, resultData);

                if (sqlResult.Success)
                {
                    response.Success = true;
                    response.DatabasePath = sqlResult.DatabasePath;
                }
            }
        }

        // If any step fails, the response goes back as it was created, without Success or
        // DatabasePath set.
        return response;
    }

    public string CommandName => NAME;
    public System.Type CommandType => throw new System.NotImplementedException();
    public ReportArgs Args { get; set; }

    public ICommand<ReportResponse> MakeCommand(ReportArgs args)
    {
        return new CommodityListCommand
        {
            Args = args
        };
    }
}
