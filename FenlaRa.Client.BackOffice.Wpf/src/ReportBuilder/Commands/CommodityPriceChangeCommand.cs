/*
 * Produces the commodity price change report as a database file and returns its path. Execute
 * takes one of two routes: a data source already held in Args goes straight to
 * SqLiteHelper.GenerateDatabase. Otherwise the data is requested from IBackOfficeService, the
 * report parameters are attached to ReportData, CsvHelper handles its collection, and the result
 * is written. Instances are made through MakeCommand with their ReportArgs set.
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
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands;

internal class CommodityPriceChangeCommand : BaseReportCommand, IReportCommand<CommodityPriceChangeReportResponse>
{
    private const string NAME = "CommodityPriceChange";

    /// <summary>
    /// A missing or differently typed service result makes the as cast yield null, and that null is
    /// replaced by the PopulateNullResponse result.
    /// </summary>
    private static CommodityPriceChangeReportResponse
        CommodityPriceChangeReport(CommodityPriceChangeReportRequest request)
    {
        var response = new ServiceHelper()
            .Call<IBackOfficeService>(service => service.CommodityPriceChangeReport(request)) as CommodityPriceChangeReportResponse;

        if (response is null)
        {
            response = ServiceHelper.PopulateNullResponse<CommodityPriceChangeReportResponse>();
        }

        return response;
    }

    /// <summary>
    /// Reads Args, so it fails with NullReferenceException if called before Args is assigned.
    /// </summary>
    public CommodityPriceChangeReportResponse GetReportInformation() =>
        CommodityPriceChangeReport(new CommodityPriceChangeReportRequest
        {
            Parameters = Args.ReportParameterInformationList.Clone().ToList()
        });

    public ReportResponse Execute()
    {
        ReportResponse response = new();

        if (Args.HasDataSource)
        {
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

            // The null check stays even though CommodityPriceChangeReport substitutes for null;
            // only a successful response goes on to database generation.
            if (reportDataResponse is not null && reportDataResponse.Success)
            {
                var resultData = reportDataResponse;
                resultData.ReportData.ReportParameterCollection = Args.ReportParameterInformationList;
                // Typed to CommodityPriceChangeReportInformation, so it acts on
                // ReportData.Collection along with the parameter list attached just above.
                CsvHelper.HandleParameterIfExists<CommodityPriceChangeReportInformation>(Args.ReportParameterInformationList,
                    resultData.ReportData.Collection);
                var sqlResult = SqLiteHelper.GenerateDatabase(CommandName, resultData);

                if (sqlResult.Success)
                {
                    response.Success = true;
                    response.DatabasePath = sqlResult.DatabasePath;
                }
            }
        }

        // Failure at any step returns the freshly created response untouched.
        return response;
    }

    public string CommandName => NAME;
    public System.Type CommandType => throw new System.NotImplementedException();
    public ReportArgs Args { get; set; }

    /// <summary>
    /// Returns a new command rather than configuring this one, so the receiver's own Args stay as
    /// they were.
    /// </summary>
    public ICommand<ReportResponse> MakeCommand(ReportArgs args)
    {
        return new CommodityPriceChangeCommand
        {
            Args = args
        };
    }
}
