/*
 * Request naming one commodity by Guid to ask whether it exists; CommodityId defaults to
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity
{
    public class GetDoesCommodityExistRequest : BaseRequest
    {
        [DataMember]
        public Guid CommodityId { get; set; }
    }
}
