/*
 * Returns freight commodities in CommodityList, which uses the same CommodityListInformation
 * element type as the search and refresh responses. The list starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFreightCommodityListResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<CommodityListInformation> CommodityList
        {
            get;
            set;
        }

        public GetFreightCommodityListResponse()
        {
            this.CommodityList = new List<CommodityListInformation>();
        }

    }
}
