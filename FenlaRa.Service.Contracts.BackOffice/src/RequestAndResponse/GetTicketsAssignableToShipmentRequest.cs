/*
 * Names a shipment head and a customer for finding tickets that can be assigned to that shipment.
 * Both ids are flagged IsRequired and start as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetTicketsAssignableToShipmentRequest : BaseRequest
    {
        public GetTicketsAssignableToShipmentRequest()
        {
            ShipmentHeadId = Guid.Empty;
            CustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ShipmentHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
}
