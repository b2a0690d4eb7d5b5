/*
 * Paginated search request combining free text, yard ids, an optional customer, an optional
 * ShipmentStatus, a settings id, and two boolean flags, LooseOnly and NoCarrier. Only IsByCustomer
 * and CustomerId are optional data members; every other member is marked required. The constructor
 * leaves CustomerId and Status null rather than picking a value, and sets both flags and
 * IsByCustomer to false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchShipmentRequest : PaginatedRequest
    {
        public SearchShipmentRequest()
        {
            IsByCustomer = false;

            CustomerId = null;

            SearchText = string.Empty;

            Yards = new List<Guid>();
            
            Status = null;

            SettingsId = Guid.Empty;

            LooseOnly = false;

            NoCarrier = false;
        }

        [DataMember] public bool IsByCustomer { get; set; }

        [DataMember] public Guid? CustomerId { get; set; }

        [DataMember(IsRequired = true)] public string SearchText { get; set; }

        [DataMember(IsRequired = true)] public Guid SettingsId { get; set; }

        [DataMember(IsRequired = true)] public ShipmentStatus? Status { get; set; }

        [DataMember(IsRequired = true)] public List<Guid> Yards { get; set; }

        [DataMember(IsRequired = true)] public bool LooseOnly { get; set; }

        [DataMember(IsRequired = true)] public bool NoCarrier { get; set; }

    }
}
