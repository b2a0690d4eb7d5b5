using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains response information for getting shipments by status for the mobile client.
    /// </summary>
    public class GetShipmentsByStatusForMobileResponse : BaseResponse
    {
        public GetShipmentsByStatusForMobileResponse()
        {
            // Empty rather than null, so no matching shipments gives a valid required list.
            Shipments = new List<ShipmentHeadInformation>();
        }

        /// <summary>
        /// A collection of shipments
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ShipmentHeadInformation> Shipments { get; set; }
    }
}
