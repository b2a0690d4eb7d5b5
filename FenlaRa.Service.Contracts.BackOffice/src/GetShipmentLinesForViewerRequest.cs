/*
 * Request contract carrying a required list of shipment ids. The constructor supplies an empty
 * list, so callers can add ids without creating one first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentLinesForViewerRequest : BaseRequest
    {
        public GetShipmentLinesForViewerRequest()
        {
            ShipmentIdList = new List<Guid>();
        }

        [DataMember(IsRequired = true)] public List<Guid> ShipmentIdList { get; set; }
    }
}
