/*
 * Request asking about freight commodities for one yard, named by its YardId Guid.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity
{
    public class GetHasFreightCommodityRequest : BaseRequest
    {
        [DataMember]
        public Guid YardId { get; set; }
    }
}
