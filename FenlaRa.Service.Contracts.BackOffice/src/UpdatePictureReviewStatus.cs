/*
 * Request and response pair: the request names a shipment by required id and carries a
 * JpeggerPicturesSent flag defaulting to false. The response adds nothing to BaseResponse, and its
 * constructor is empty.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateShipmentPictureReviewRequest : BaseRequest
    {
        public UpdateShipmentPictureReviewRequest()
        {
            ShipmentId = Guid.Empty;
            JpeggerPicturesSent = false;
        }

        [DataMember(IsRequired = true)] public bool JpeggerPicturesSent { get; set; }

        [DataMember(IsRequired = true)] public Guid ShipmentId { get; set; }
    }

    public class UpdateShipmentPictureReviewResponse : BaseResponse
    {
        public UpdateShipmentPictureReviewResponse()
        {
        }
    }
}
