/*
 * Request for one commodity by Id, built on SessionUpdateRequest; the constructor tags it with the
 * CommodityOption session item type.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityRequest : SessionUpdateRequest
    {
        public GetCommodityRequest()
            : base()
        {
            Id = Guid.Empty;
            // SessionItemType is stored as an int, so the enum value is cast.
            SessionItemType = (int)BackOffice.SessionItemType.CommodityOption;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
