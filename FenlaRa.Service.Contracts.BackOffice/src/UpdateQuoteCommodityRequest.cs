/*
 * Holds three types: an empty response, a request that lists quote commodity ids to update, and a
 * plain class of public fields. That class pairs a ticket item's quote commodity, weight and scale
 * unit with their previous values and an update type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateQuoteCommodityResponse : BaseResponse
    {
        public UpdateQuoteCommodityResponse()
            : base()
        { }
    }

    public class UpdateQuoteCommodityRequest : BaseRequest
    {
        public UpdateQuoteCommodityRequest()
            : base()
        { 
            // A request sent without ids carries zero entries here rather than null.
            QuoteCommodityIds = new List<Guid>();
        }

        /// <summary>
        /// List of IDs of Quote Commodities that need update for
        /// a given TicketItem
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> QuoteCommodityIds { get; set; }
    }

    /// <summary>
    /// Unlike the contract classes in this file, this one uses public fields with no DataMember
    /// attributes.
    /// </summary>
    public class UpdateQuoteCommodityInformation
    {
        public Guid TicketItemId;
        public Guid QuoteCommodityId;
        /// <summary>
        /// The Old fields are nullable and start null. TicketItemScaleUom starts empty, while
        /// OldTicketItemScaleUom starts null.
        /// </summary>
        public Guid? OldQuoteCommodityId;
        public Decimal TicketItemWeight;
        public String TicketItemScaleUom;
        public Decimal? OldTicketItemWeight;
        public String OldTicketItemScaleUom;
        public QuoteCommodityUpdateType UpdateType;

        public UpdateQuoteCommodityInformation()
        {
            TicketItemId = Guid.Empty;
            QuoteCommodityId = Guid.Empty;
            OldQuoteCommodityId = null;
            TicketItemWeight = 0m;
            TicketItemScaleUom = String.Empty;
            OldTicketItemScaleUom = null;
            OldTicketItemWeight = null;
            // A caller that sets only the ids and weights gets AddWeight as the update type.
            UpdateType = QuoteCommodityUpdateType.AddWeight;
        }
    }
}
