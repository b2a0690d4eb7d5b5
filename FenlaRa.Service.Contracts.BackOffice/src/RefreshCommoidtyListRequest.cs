/*
 * Sends the ids of the commodities whose list rows should be refreshed, and pairs with
 * RefreshCommodityListResponse. CommodityIdList starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class RefreshCommoidtyListRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public List<Guid> CommodityIdList
        {
            get;
            set;
        }

        public RefreshCommoidtyListRequest()
        {
            this.CommodityIdList = new List<Guid>();
        }
    }
}
