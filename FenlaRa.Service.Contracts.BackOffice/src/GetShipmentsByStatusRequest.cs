/*
 * Request contract carrying an integer Status, a WithPackList flag and a list of yard ids, all
 * required. The constructor starts Status at 0, the flag at false and the yard list empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentsByStatusRequest : BaseRequest
    {
        public GetShipmentsByStatusRequest()
        {
            YardIds = new List<Guid>();

            Status = 0;

            WithPackList = false;
        }

        /// <summary>
        /// Plain int here, unlike the nullable ShipmentStatus used by SearchShipmentRequest.
        /// </summary>
        [DataMember(IsRequired = true)] public int Status { get; set; }

        [DataMember(IsRequired = true)] public bool WithPackList { get; set; }

        [DataMember(IsRequired = true)] public List<Guid> YardIds { get; set; }
    }
}
