/*
 * Request naming one shipment head by Guid for a ticket lookup.
 */
#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetTicketsAssociatedWithShipmentRequest : BaseRequest
    {
        public GetTicketsAssociatedWithShipmentRequest()
        {
            // Stays Guid.Empty until the caller assigns a shipment head id.
            ShipmentHeadId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ShipmentHeadId { get; set; }
    }
}
