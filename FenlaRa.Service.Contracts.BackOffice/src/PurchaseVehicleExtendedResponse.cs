/*
 * Purchase vehicle report reply plus a RecordCount starting at 0; base members are created first.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PurchaseVehicleExtendedResponse : PurchaseVehicleReportResponse
    {
        public PurchaseVehicleExtendedResponse()
        {
            RecordCount = 0;
        }

        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
