/*
 * Paginated search result with the same three lists as GetShipmentExtendedListResponse: custom
 * tile entries, extended shipment rows and sort field entries. All three are created empty by the
 * constructor, so a newly built response carries empty lists, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchShipmentResponse : PaginatedResponse
    {
        public SearchShipmentResponse()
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
