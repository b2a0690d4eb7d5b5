/*
 * Request for a shipment search, combining search text, a settings id, a list of yard ids, a
 * shipment status and a pack list flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSearchShipmentsRequest : BaseRequest
    {
        public GetSearchShipmentsRequest()
        {
            // SettingsId starts at Guid.Empty, while SearchText and Yards start empty rather than
            // null.
            SettingsId = Guid.Empty;
            SearchText = string.Empty;
            Yards = new List<Guid>();
            // Status is set to ShipmentStatus.Closed here, so a caller that leaves it alone sends
            // that status; PackListFilter starts false.
            Status = ShipmentStatus.Closed;
            PackListFilter = false;
        }

        [DataMember(IsRequired = true)]
        public bool PackListFilter { get; set; }

        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public ShipmentStatus Status { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }
}
