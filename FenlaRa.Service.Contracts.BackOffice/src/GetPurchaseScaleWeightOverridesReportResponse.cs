/*
 * Returns the purchase scale weight overrides report inside the generic ReportInformation type
 * specialised to PurchaseScaleWeightOverridesReportInformation.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPurchaseScaleWeightOverridesReportResponse : BaseResponse
    {
        public GetPurchaseScaleWeightOverridesReportResponse()
        {
            // An empty report object is created up front, so the property is not null on a
            // response built in code.
            OverridesPurchaseScaleWeightReport = new Information.Report.ReportInformation<PurchaseScaleWeightOverridesReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public Information.Report.ReportInformation<PurchaseScaleWeightOverridesReportInformation> OverridesPurchaseScaleWeightReport { get; set; }
    }
}
