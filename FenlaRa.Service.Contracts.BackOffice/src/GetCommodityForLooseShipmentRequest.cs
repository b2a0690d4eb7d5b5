/*
 * Request contract carrying one required shipment id; the constructor sets Guid.Empty explicitly,
 * which is also the value an unassigned Guid holds.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{   
    public class GetCommodityForLooseShipmentRequest : BaseRequest
    {
        public GetCommodityForLooseShipmentRequest()
        {
            ShipmentId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }
    }
}
