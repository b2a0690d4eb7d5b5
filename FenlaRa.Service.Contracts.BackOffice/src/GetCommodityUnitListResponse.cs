/*
 * Returns the commodity units in a list that starts empty, so a response with no units still holds
 * a list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCommodityUnitListResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<CommodityUnitListInformation> CommodityUnits
        {
            get;
            set;
        }


        public GetCommodityUnitListResponse()
        {
            this.CommodityUnits = new List<CommodityUnitListInformation>();
        }
    }
}
