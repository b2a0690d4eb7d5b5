/*
 * Paged request for an extended shipment list, extending PaginatedRequest with a customer id and
 * flag, a settings id, an optional status, yard ids and three boolean flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentExtendedListRequest : PaginatedRequest
    {
        public GetShipmentExtendedListRequest()
        {
            IsByCustomer = false;
            // CustomerId and Status are nullable and start null, unlike the other members, which
            // start at Guid.Empty, an empty list or false.
            CustomerId = null;
            SettingsId = Guid.Empty;
            Status = null;
            YardIds = new List<Guid>();
            WithPackList = false;
            LooseOnly = false;
            NoCarrier = false;
        }

        /// <summary>
        /// IsByCustomer is a separate flag from CustomerId; the constructor sets it false and
        /// CustomerId null, and nothing in this class ties the two together.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsByCustomer { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public ShipmentStatus? Status { get; set; }

        [DataMember(IsRequired = true)]
        public bool WithPackList { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }

        [DataMember(IsRequired = true)]
        public bool LooseOnly { get; set; }

        [DataMember(IsRequired = true)]
        public bool NoCarrier { get; set; }
    }
}
