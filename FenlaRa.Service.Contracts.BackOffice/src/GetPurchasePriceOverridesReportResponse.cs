/*
 * Returns the purchase price overrides report, wrapped in the generic ReportInformation type
 * specialised to PurchasePriceOverridesReportInformation.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPurchasePriceOverridesReportResponse : BaseResponse
    {
        public GetPurchasePriceOverridesReportResponse()
        {
            // The qualified name selects ReportInformation from the Information.Report namespace,
            // and the empty instance keeps the property non-null when the response is built.
            OverridesPurchasePriceReport = new Information.Report.ReportInformation<PurchasePriceOverridesReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public Information.Report.ReportInformation<PurchasePriceOverridesReportInformation> OverridesPurchasePriceReport { get; set; }
    }
}
