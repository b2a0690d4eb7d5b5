/*
 * Fetches data for ten reports from the back-office service, with one private static method per
 * report inside the partial ReportGenerator class. Each method creates a new ServiceHelper and
 * passes the request unchanged to the matching IBackOfficeService operation. It then casts the
 * returned object with as to the expected response type. When that cast yields null, the method
 * uses the object from ServiceHelper.PopulateNullResponse for that type instead. The methods share
 * no state and need no particular call order.
 */
using CODE.Framework.Services.Client;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
  public partial class ReportGenerator
  {
    #region Reports

    private static GLSalesReportResponse GLSalesReport(GLSalesReportRequest request)
    {
      // The as cast gives null both when the call yields null and when it yields an object of some
      // other type, so either case reaches the check below.
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GLSalesReport(request)) as GLSalesReportResponse;
      if (response == null)
      {
        // Replaces the null with the object PopulateNullResponse builds for GLSalesReportResponse,
        // so the caller receives that object rather than a null reference from the cast.
        response = ServiceHelper.PopulateNullResponse<GLSalesReportResponse>();
      }
      return response;
    }

    /// <summary>
    /// Uses the same call, cast and null substitution as GLSalesReport, passing the extended
    /// request straight through to the service.
    /// </summary>
    private static StateByCountyOrZipExtendedResponse StateByCountyOrZipReport(StateByCountyOrZipExtendedRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.StateByCountyOrZipReport(request)) as StateByCountyOrZipExtendedResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<StateByCountyOrZipExtendedResponse>();
      }
      return response;
    }

    private static WeightVariancesByMillReportResponse WeightVariancesByMillReport(WeightVariancesByMillReportRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.WeightVariancesByMillReport(request)) as WeightVariancesByMillReportResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<WeightVariancesByMillReportResponse>();
      }
      return response;
    }

    private static ContractPositionByMaterialReportResponse ContractPositionByMaterialReport(ContractPositionByMaterialReportRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.ContractPositionByMaterialReport(request)) as ContractPositionByMaterialReportResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<ContractPositionByMaterialReportResponse>();
      }
      return response;
    }

    private static LocalComputerScaleLogReportResponse LocalComputerScaleLogReport(LocalComputerScaleLogReportRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LocalComputerScaleLogReport(request)) as LocalComputerScaleLogReportResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<LocalComputerScaleLogReportResponse>();
      }
      return response;
    }

    private static DispatchServiceHistoryReportResponse DispatchServiceHistoryReport(DispatchServiceHistoryReportRequest request)
    {
      // The service operation called here is DispatchServiceHistory, without the Report suffix the
      // wrapper carries, yet its result is still cast to DispatchServiceHistoryReportResponse.
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.DispatchServiceHistory(request)) as DispatchServiceHistoryReportResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<DispatchServiceHistoryReportResponse>();
      }
      return response;
    }

    private static TruckMileageReportResponse TruckMileageReport(TruckMileageReportRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.TruckMileageReport(request)) as TruckMileageReportResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<TruckMileageReportResponse>();
      }
      return response;
    }

    private static DriverTripsReportResponse DriverTripsReport(DriverTripsReportRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.DriverTripsReport(request)) as DriverTripsReportResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<DriverTripsReportResponse>();
      }
      return response;
    }

    private static CommoditySpecialPriceReportResponse CommoditySpecialPriceReport(CommoditySpecialPriceReportRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.CommoditySpecialPriceReport(request)) as CommoditySpecialPriceReportResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<CommoditySpecialPriceReportResponse>();
      }
      return response;
    }

    private static DuplicateCustomerReportResponse DuplicateCustomerReport(DuplicateCustomerReportRequest request)
    {
      // A fresh ServiceHelper is built for every call in this class, so no helper instance is kept
      // between reports.
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.DuplicateCustomerReport(request)) as DuplicateCustomerReportResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<DuplicateCustomerReportResponse>();
      }
      return response;
    }

    #endregion
  }
}
