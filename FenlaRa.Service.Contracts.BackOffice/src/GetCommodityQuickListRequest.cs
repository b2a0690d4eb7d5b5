/*
 * Request for the commodity quick list, limited to yards named by bare Guid; YardList starts
 * empty, so callers can add Guids directly.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using FenlaRa.MiddleTier;
using System;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityQuickListRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetCommodityQuickListRequest()
            : base()
        {
            YardList = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> YardList { get; set; }
    }
}
