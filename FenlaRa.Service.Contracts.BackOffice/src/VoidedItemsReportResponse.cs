/*
 * Returns the voided items report as one VoidedItemsReportInformation object rather than a list.
 * The constructor creates an empty one, so the property is non-null after construction.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class VoidedItemsReportResponse : BaseResponse
    {
        public VoidedItemsReportResponse()
        {
            this.VoidedItemsReportInformation = new VoidedItemsReportInformation();
        }

        [DataMember(IsRequired = true)]
        public VoidedItemsReportInformation VoidedItemsReportInformation { get; set; } 
    }
}
