/*
 * Pairs a commodity special price report request, which carries a list of report parameters, with
 * a response. The response wraps the report rows in the generic ReportInformation container, typed
 * to CommoditySpecialPriceReportInformation. Both constructors create their member empty, so
 * neither is null on a new instance.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
#region references
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
#endregion

    public class CommoditySpecialPriceReportRequest : BaseRequest
    {
        public CommoditySpecialPriceReportRequest() { Parameters = new List<ReportParameterInformation>(); }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class CommoditySpecialPriceReportResponse : BaseResponse
    {
        public CommoditySpecialPriceReportResponse() { CommoditySpecialPrice = new ReportInformation<CommoditySpecialPriceReportInformation>(); }

        [DataMember(IsRequired = true)]
        public ReportInformation<CommoditySpecialPriceReportInformation> CommoditySpecialPrice { get; set; }
    }

}
