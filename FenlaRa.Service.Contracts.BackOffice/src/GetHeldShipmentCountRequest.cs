/*
 * Request contract holding one required yard id; the constructor sets Guid.Empty, the same value
 * an unassigned Guid would have anyway.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetHeldShipmentCountRequest : BaseRequest
    {
        public GetHeldShipmentCountRequest()
        {
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid YardId { get; set; }
    }
}
