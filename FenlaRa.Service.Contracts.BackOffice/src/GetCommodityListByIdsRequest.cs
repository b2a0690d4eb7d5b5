/*
 * Sends a list of commodity identifiers for a commodity lookup, as one required member added to
 * BaseRequest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCommodityListByIdsRequest : BaseRequest
    {
        public GetCommodityListByIdsRequest()
	    {
            // The list starts empty, so callers can Add identifiers without creating the list
            // first.
            CommodityIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> CommodityIds
        {
            get;
            set;
        }
    }
}
