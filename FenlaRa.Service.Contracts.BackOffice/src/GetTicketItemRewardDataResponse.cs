/*
 * Returns reward data as CommodityRewardInformation entries; RewardInfo starts as an empty list,
 * so it is never null on a new response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketItemRewardDataResponse : BaseResponse
    {
        public GetTicketItemRewardDataResponse()
        {
            RewardInfo = new List<CommodityRewardInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityRewardInformation> RewardInfo { get; set; }
    }
}
