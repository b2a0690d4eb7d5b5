/*
 * Returns the shipment profit report rows in a ReportInformation wrapper, next to a separate list
 * of currency conversions. The constructor creates both empty, so a report with no rows or no
 * conversions still has non-null members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ShipmentProfitReportResponse : BaseResponse
    {
        public ShipmentProfitReportResponse()
        {
            ReportData = new ReportInformation<ShipmentProfitReportInformation>();
            CurrencyConversion = new List<CurrencyConversionListInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<ShipmentProfitReportInformation> ReportData { get; set; }

        [DataMember(IsRequired = true)]
        public List<CurrencyConversionListInformation> CurrencyConversion { get; set; }
    }
}
