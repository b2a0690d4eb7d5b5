/*
 * Reply whose Commodity is a CommodityListInformation, the list-row type, not the full
 * CommodityInformation used by GetCommodityResponse; it starts as an empty instance.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityQuickInformationResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetCommodityQuickInformationResponse()
            : base()
        {
            Commodity = new CommodityListInformation();
        }

        [DataMember(IsRequired = true)]
        public CommodityListInformation Commodity { get; set; }
    }
}
