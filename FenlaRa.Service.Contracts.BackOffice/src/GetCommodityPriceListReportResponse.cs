/*
 * Returns the commodity price list report inside ReportInformation of
 * CommodityPriceListReportInformation, as one required member added to BaseResponse.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCommodityPriceListReportResponse : BaseResponse
    {
        public GetCommodityPriceListReportResponse()
	    {
            // A new empty report object is created here, so the property is not null on a fresh
            // response.
            CommodityPriceListReport = new ReportInformation<CommodityPriceListReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<CommodityPriceListReportInformation> CommodityPriceListReport { get; set; }
    }
}
