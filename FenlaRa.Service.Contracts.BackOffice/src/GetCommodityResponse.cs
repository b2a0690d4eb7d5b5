/*
 * Reply carrying the full CommodityInformation for one commodity. The constructor creates it
 * empty, so Commodity is not null on a fresh instance.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetCommodityResponse()
            : base()
        {
            Commodity = new CommodityInformation();
        }

        [DataMember(IsRequired = true)]
        public CommodityInformation Commodity { get; set; }
    }
}
