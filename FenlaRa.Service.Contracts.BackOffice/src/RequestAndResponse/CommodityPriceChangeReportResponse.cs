/*
 * Returns commodity price change report results wrapped in the generic ReportInformation
 * container, typed to CommodityPriceChangeReportInformation rows.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains Commodity Price change report results
    /// </summary>
    public class CommodityPriceChangeReportResponse : BaseResponse
    {
        public CommodityPriceChangeReportResponse()
        {
            // The container is created in the constructor so a handler can fill it in place, and a
            // caller reading ReportData on a fresh response never meets null.
            ReportData = new ReportInformation<CommodityPriceChangeReportInformation>();
        }

        /// <summary>
        /// Report results
        /// </summary>
        [DataMember(IsRequired = true)]
        public ReportInformation<CommodityPriceChangeReportInformation> ReportData { get; set; }
    }
}
