/*
 * Names the shipment to unlock by Guid. ShipmentId stays Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UnlockShipmentRequest : BaseRequest
    {
        public UnlockShipmentRequest()
        {
            ShipmentId = Guid.Empty;
        }

        // ShipmentId
        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }
    }
}
