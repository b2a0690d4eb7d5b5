/*
 * Request for a commodity price, keyed by commodity, customer and UomId Guids plus a net weight.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityPriceRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetCommodityPriceRequest()
            : base()
        {
            // Each Guid starts at Guid.Empty and NetWeight starts at 0 until the caller sets them.
            // NetWeight is an int, so it carries no fraction.
            CommodityId = Guid.Empty;
            CustomerId = Guid.Empty;
            NetWeight = 0;
            UomId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public int NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UomId { get; set; }
    }
}
