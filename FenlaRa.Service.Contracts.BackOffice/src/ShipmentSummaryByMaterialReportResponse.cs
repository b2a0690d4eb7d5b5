/*
 * Returns the shipment summary by material rows in a ReportInformation wrapper, next to a separate
 * list of CurrencyConversionListInformation entries. The constructor creates both empty, so a
 * report with no rows or no conversions still has non-null members straight after construction.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ShipmentSummaryByMaterialReportResponse : BaseResponse
    {
        public ShipmentSummaryByMaterialReportResponse()
        {
            ReportData = new ReportInformation<ShipmentSummaryByMaterialReportInformation>();
            CurrencyConversion = new List<CurrencyConversionListInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<ShipmentSummaryByMaterialReportInformation> ReportData { get; set; }

        [DataMember(IsRequired = true)]
        public List<CurrencyConversionListInformation> CurrencyConversion { get; set; }
    }
}
