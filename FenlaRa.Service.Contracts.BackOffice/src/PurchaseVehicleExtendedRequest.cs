/*
 * Adds paging fields to the purchase vehicle report request.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PurchaseVehicleExtendedRequest : PurchaseVehicleReportRequest
    {
        public PurchaseVehicleExtendedRequest()
        {
            // The base constructor runs first, so Parameters is already an empty list; the paging
            // fields then start at 0 and false.
            CurrentPage = 0;
            Take = 0;
            GetRecordCount = false;
        }

        [DataMember(IsRequired = true)]
        public int CurrentPage { get; set; }

        [DataMember(IsRequired = true)]
        public int Take { get; set; }

        [DataMember(IsRequired = true)]
        public bool GetRecordCount { get; set; }
    }
}
