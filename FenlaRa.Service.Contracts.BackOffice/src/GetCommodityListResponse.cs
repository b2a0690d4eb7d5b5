/*
 * Reply carrying the commodity list as CommodityListInformation items; the constructor creates the
 * list empty, so a fresh reply holds an empty list rather than null.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityListResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetCommodityListResponse()
            : base()
        {
            CommodityList = new List<CommodityListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> CommodityList { get; set; }
    }
}
