/*
 * Reply to the shipment search carrying three independent lists: ShipmentExtendedListInformation
 * entries, ShipmentListCustomTileInformation entries and SortFieldInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSearchShipmentsResponse : BaseResponse
    {
        public GetSearchShipmentsResponse()
        {
            // Each list is created here, so none of the three is null on a fresh response.
            Shipments = new List<ShipmentExtendedListInformation>();
            CustomShipmentInfo = new List<ShipmentListCustomTileInformation>();
            SortOrder = new List<SortFieldInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ShipmentListCustomTileInformation> CustomShipmentInfo { get; set; }

        [DataMember(IsRequired = true)]
        public List<ShipmentExtendedListInformation> Shipments { get; set; }

        [DataMember(IsRequired = true)]
        public List<SortFieldInformation> SortOrder { get; set; }
    }
}
