/*
 * Sends the yard ids whose freight commodities are wanted. YardList starts empty, so an unset
 * request carries no yards rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFreightCommodityListRequest : BaseRequest
    {

        [DataMember( IsRequired = true )]
        public List<Guid> YardList
        {
            get;
            set;
        }

        public GetFreightCommodityListRequest()
        {
            this.YardList = new List<Guid>();
        }

    }
}
