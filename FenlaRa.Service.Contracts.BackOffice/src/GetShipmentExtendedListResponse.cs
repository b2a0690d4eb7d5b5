/*
 * Paginated response that returns three lists side by side: custom tile entries, extended shipment
 * rows and sort field entries. The constructor creates all three empty, so a freshly built
 * response serializes empty lists rather than null ones.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentExtendedListResponse : PaginatedResponse
    {
        public GetShipmentExtendedListResponse()
        {
            Shipments = new List<ShipmentExtendedListInformation>();
            CustomShipmentInfo = new List<ShipmentListCustomTileInformation>();
            SortOrder = new List<SortFieldInformation>();
        }

        [DataMember(IsRequired = true)] public List<ShipmentListCustomTileInformation> CustomShipmentInfo { get; set; }

        [DataMember(IsRequired = true)] public List<ShipmentExtendedListInformation> Shipments { get; set; }

        [DataMember(IsRequired = true)] public List<SortFieldInformation> SortOrder { get; set; }
    }
}
