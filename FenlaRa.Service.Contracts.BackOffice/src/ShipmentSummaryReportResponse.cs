/*
 * Returns the shipment summary rows as a plain list rather than a ReportInformation wrapper,
 * together with a list of ReportExtendedDateInfo date entries. The constructor creates both lists
 * empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ShipmentSummaryReportResponse : BaseResponse
    {
        public ShipmentSummaryReportResponse()
        {
            ReportData = new List<ShipmentSummaryReportInformation>();
            DateRange = new List<ReportExtendedDateInfo>();
        }

        [DataMember(IsRequired = true)]
        public List<ShipmentSummaryReportInformation> ReportData { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportExtendedDateInfo> DateRange { get; set; }
    }
}
