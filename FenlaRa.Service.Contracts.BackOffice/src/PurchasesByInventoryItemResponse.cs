/*
 * Returns the report inside ReportInformation of PurchasesByInventoryItemInformation, and the
 * class is marked DataContract like its request.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PurchasesByInventoryItemResponse : BaseResponse
    {
        public PurchasesByInventoryItemResponse()
        {
            // Created empty, so the property is not null on a fresh response.
            PurchasesByInventoryItem = new ReportInformation<PurchasesByInventoryItemInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<PurchasesByInventoryItemInformation> PurchasesByInventoryItem { get; set; }
    }
}
