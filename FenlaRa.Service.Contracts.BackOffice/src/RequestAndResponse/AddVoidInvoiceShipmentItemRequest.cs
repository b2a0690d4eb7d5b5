/*
 * Identifies one shipment head by id. Unlike most requests here, its DataMember is not flagged
 * IsRequired.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class AddVoidInvoiceShipmentItemRequest : BaseRequest
    {
        public AddVoidInvoiceShipmentItemRequest()
        {
            ShipmentHeadId = Guid.Empty;
        }

        [DataMember()]
        public Guid ShipmentHeadId { get; set; }
    }
}
