/*
 * Request and response pair: the request names a shipment by required id and carries a
 * JpeggerFetchSent flag defaulting to false. The response adds nothing to BaseResponse, and its
 * constructor is empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateShipmentFetchStatusRequest : BaseRequest
    {
        public UpdateShipmentFetchStatusRequest()
        {
            ShipmentId = Guid.Empty;

            JpeggerFetchSent = false;
        }

        [DataMember(IsRequired = true)] public bool JpeggerFetchSent { get; set; }

        [DataMember(IsRequired = true)] public Guid ShipmentId { get; set; }
    }

    public class UpdateShipmentFetchStatusResponse : BaseResponse
    {
        public UpdateShipmentFetchStatusResponse()
        {
        }
    }
}
