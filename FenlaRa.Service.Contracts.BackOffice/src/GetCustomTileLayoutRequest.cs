/*
 * Request message that selects a tile layout by three values: a SettingsId Guid, a TicketViewType
 * and a ViewStyleType.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomTileLayoutRequest : BaseRequest
    {
        public GetCustomTileLayoutRequest() :
            base()
        {
            SettingsId = Guid.Empty;
            // Both enum defaults come from the constructor, so a request built without setting
            // them asks for Buying and BuyingClosed.
            TicketView = TicketViewType.Buying;
            ViewStyle = ViewStyleType.BuyingClosed;
        }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public TicketViewType TicketView { get; set; }

        [DataMember(IsRequired = true)]
        public ViewStyleType ViewStyle { get; set; }
    }
}
