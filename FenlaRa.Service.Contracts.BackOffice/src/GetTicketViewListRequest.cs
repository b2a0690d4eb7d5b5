/*
 * Request message with two required Guids, Id and SettingsId, and a TicketViewType; the
 * constructor sets both Guids to Guid.Empty and the view to Buying, so those values are sent for
 * any member the caller leaves alone.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketViewListRequest : BaseRequest
    {
        public GetTicketViewListRequest() :
            base()
        {
            this.Id = Guid.Empty;
            this.SettingsId = Guid.Empty;
            this.TicketView = TicketViewType.Buying;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public TicketViewType TicketView { get; set; }
    }
}
