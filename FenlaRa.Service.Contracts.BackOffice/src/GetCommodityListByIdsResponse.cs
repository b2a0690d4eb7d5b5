/*
 * Returns commodity details as a list of CommodityInformation that starts empty, so a response
 * holding no commodities still gives readers a list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public  class GetCommodityListByIdsResponse : BaseResponse
    {
        public GetCommodityListByIdsResponse()
	    {
            CommoditiesInformation = new List<CommodityInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityInformation> CommoditiesInformation
        {
            get;
            set;
        }
    }
}
