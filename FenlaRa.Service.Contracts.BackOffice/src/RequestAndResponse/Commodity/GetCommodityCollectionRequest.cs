/*
 * Paged request for commodity lists, narrowed by a set of yard ids, a search term and flags for
 * parent-only and disabled items. The constructor sets every filter to its widest or off state, so
 * an untouched request has an empty yard list and an empty term rather than nulls, and all three
 * flags are false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity
{
    public class GetCommodityCollectionRequest : PaginatedRequest
    {
        public GetCommodityCollectionRequest()
        {
            YardIdCollection = new List<System.Guid>();
            SearchTerm = String.Empty;
            IsBySearchTerm = false;
            OnlyParentCommodities = false;
            IncludeDisabled = false;
        }
        [DataMember]
        public List<System.Guid> YardIdCollection { get; set; }
        [DataMember]
        public string SearchTerm { get; set; }
        [DataMember]
        public bool IsBySearchTerm { get; set; }
        [DataMember]
        public bool OnlyParentCommodities { get; set; }
        [DataMember]
        public bool IncludeDisabled { get; set; }
    }
}
