/*
 * Returns the shipments MTD rows as a plain list of ShipmentsMtdReportInformation rather than a
 * ReportInformation wrapper, together with a list of ReportExtendedDateInfo date entries. The
 * constructor creates both lists empty, so neither is null straight after construction.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ShipmentsMtdByInventoryReportResponse : BaseResponse
    {
        public ShipmentsMtdByInventoryReportResponse()
        {
            ReportData = new List<ShipmentsMtdReportInformation>();
            DateRange = new List<ReportExtendedDateInfo>();
        }

        [DataMember(IsRequired = true)]
        public List<ShipmentsMtdReportInformation> ReportData { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportExtendedDateInfo> DateRange { get; set; }
    }
}
