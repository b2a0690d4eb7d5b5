/*
 * Returns points per line item as LineItemPointsInformation entries; PointsInfo starts as an empty
 * list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketItemsRewardLevelResponse : BaseResponse
    {
        public GetTicketItemsRewardLevelResponse()
        {
            PointsInfo = new List<LineItemPointsInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LineItemPointsInformation> PointsInfo { get; set; }
    }
}
