/*
 * Response wrapping a generic ReportInformation typed on InventoryAdjustmentsReportInformation,
 * named through the Information.Report namespace prefix; the constructor builds an empty instance
 * so the property is non-null on instances built in code.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetInventoryAdjustmentsReportResponse : BaseResponse
    {
        public GetInventoryAdjustmentsReportResponse()
        {
            InventoryAdjustmentsReport = new Information.Report.ReportInformation<InventoryAdjustmentsReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public Information.Report.ReportInformation<InventoryAdjustmentsReportInformation> InventoryAdjustmentsReport { get; set; }
    }
}
