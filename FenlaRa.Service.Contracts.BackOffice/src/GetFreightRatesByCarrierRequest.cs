/*
 * Request for the freight rates of one carrier at one yard, each chosen by id.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFreightRatesByCarrierRequest : BaseRequest
    {
        public GetFreightRatesByCarrierRequest()
        {
            // Both ids start as Guid.Empty, meaning neither has been set yet.
            CarrierId = Guid.Empty;
            YardId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid CarrierId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
