/*
 * Reply carrying one CommoditySpecialPriceInformation in SpecialPrice. The constructor creates it
 * empty, so the property is not null on a fresh instance.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityPriceResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetCommodityPriceResponse()
            : base()
        {
            SpecialPrice = new CommoditySpecialPriceInformation();
        }

        [DataMember(IsRequired = true)]
        public CommoditySpecialPriceInformation SpecialPrice { get; set; }
    }
}
