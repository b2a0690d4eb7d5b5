/*
 * Defines the inventory trends report messages. The request carries a Parameters list like the
 * other report requests. The response returns a plain List of InventoryTrendsReportInformation
 * rows plus a separate DateRange list of ReportExtendedDateInfo, instead of a ReportInformation<T>
 * wrapper, and both lists start empty.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class InventoryTrendsReportRequest : BaseRequest
    {
        public InventoryTrendsReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class InventoryTrendsReportResponse : BaseResponse
    {
        public InventoryTrendsReportResponse()
        {
            ReportData = new List<InventoryTrendsReportInformation>();
            DateRange = new List<ReportExtendedDateInfo>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryTrendsReportInformation> ReportData { get; set; }
        [DataMember(IsRequired = true)]
        public List<ReportExtendedDateInfo> DateRange { get; set; }
    }

}
