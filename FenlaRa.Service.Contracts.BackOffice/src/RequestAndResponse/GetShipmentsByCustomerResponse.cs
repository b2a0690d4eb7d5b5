using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains response information for getting shipments by customer.
    /// </summary>
    public class GetShipmentsByCustomerResponse : BaseResponse
    {
        public GetShipmentsByCustomerResponse()
        {
            // Empty rather than null, so no shipments for these customers gives a valid required
            // list.
            Shipments = new List<ShipmentHeadInformation>();
        }

        /// <summary>
        /// Shipments
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ShipmentHeadInformation> Shipments { get; set; }
    }
}
