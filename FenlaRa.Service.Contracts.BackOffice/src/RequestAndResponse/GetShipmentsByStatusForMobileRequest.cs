using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains request information for getting shipments by status for the mobile client.
    /// </summary>
    public class GetShipmentsByStatusForMobileRequest : BaseRequest
    {
        /// <summary>
        /// The status code is a plain int; the pack list is left out unless WithPackList is true.
        /// </summary>
        public GetShipmentsByStatusForMobileRequest()
        {
            YardIds = new List<Guid>();
            Status = 0;
            WithPackList = false;
        }

        /// <summary>
        /// Shipment Status
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        /// <summary>
        /// Include the PackList?
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool WithPackList { get; set; }

        /// <summary>
        /// YardIds
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
    }
}
