using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{    
    /// <summary>
    /// Carries the commodity's id and text for the requested shipment.
    /// </summary>
    public class GetCommodityForLooseShipmentResponse : BaseResponse
    {
        public GetCommodityForLooseShipmentResponse()
        {
            // Starts as Guid.Empty and an empty string, so an unfilled response sends blank values
            // rather than null.
            CommodityId = Guid.Empty;

            Commodity = string.Empty;
        }

        /// <summary>
        ///     Commodity Id where the shipment belongs
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        ///     Commodity information where the shipment belongs
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }
    }
}
