/*
 * Returns one YardInventoryMonthQuickInformation; unlike most responses here, Month starts as
 * null, so readers see null until the service sets it.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLatestInventoryMonthByYardResponse : BaseResponse
    {
        public GetLatestInventoryMonthByYardResponse()
        {
            Month = null;
        }

        [DataMember(IsRequired = true)]
        public YardInventoryMonthQuickInformation Month { get; set; }
    }
}
