/*
 * Returns the invoice's shipment heads. The constructor creates an empty list, so an invoice with
 * no shipments yields a list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetInvoiceShipmentsResponse : BaseResponse
    {
        public GetInvoiceShipmentsResponse()
        {
            ShipmentHeadList = new List<ShipmentHeadInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ShipmentHeadInformation> ShipmentHeadList { get; set; }
    }
}
