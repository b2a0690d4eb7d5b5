/*
 * Response contract returning a ReportInformation of PurchaseAdjustmentsReportInformation along
 * with an int RecordCount.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PurchaseAdjustmentsExtendedResponse : BaseResponse
    {
        public PurchaseAdjustmentsExtendedResponse()
        {
            // A new empty report object is created, so PurchaseAdjustment is non-null when the
            // response is built; RecordCount stays 0 unless it is set.
            PurchaseAdjustment = new Information.Report.ReportInformation<Information.PurchaseAdjustmentsReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public Information.Report.ReportInformation<Information.PurchaseAdjustmentsReportInformation> PurchaseAdjustment { get; set; }

        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
