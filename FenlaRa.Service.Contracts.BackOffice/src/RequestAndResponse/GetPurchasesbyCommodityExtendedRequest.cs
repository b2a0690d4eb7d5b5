/*
 * Extends GetPurchasesbyCommodityReportRequest with CurrentPage, Take and GetRecordCount, the same
 * three members that PurchaseAdjustmentsExtendedRequest carries.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetPurchasesbyCommodityExtendedRequest : GetPurchasesbyCommodityReportRequest
    {
        [DataMember(IsRequired = true)]
        public int CurrentPage { get; set; }

        [DataMember(IsRequired = true)]
        public int Take { get; set; }

        [DataMember(IsRequired = true)]
        public bool GetRecordCount { get; set; }
    }
}
