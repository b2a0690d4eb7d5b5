using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A small information class to provide all needed information about a commodity
    /// </summary>
    [DataContract]
    public class CommodityPricingInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityPricingInformation()
        {
            // A new Guid is generated so each tier created locally has its own identity before it
            // is saved. Deserialized instances skip this constructor, so they keep whatever Id the
            // sender supplied.
            Id = Guid.NewGuid();
            // An empty CommodityId marks a tier that is not yet attached to a commodity. The owner
            // must set it before the tier is stored against a commodity.
            CommodityId = Guid.Empty;
            // With a zero threshold and zero amounts, a default tier changes no price. Going by
            // the member descriptions, a tier with ThresholdQuantity 1000, AddPrice 0.02 and
            // TierPrice 5 on an incoming 1500 would add (1500 - 1000) * 0.02 = 10 plus a flat 5.
            ThresholdQuantity = 0;
            AddPrice = 0m;
            TierPrice = 0m;
        }

        /// <summary>
        /// Unique ID
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Unique ID of owning commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// Threshold for this price level - the quantity a customer has to be over to get this price
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ThresholdQuantity { get; set; }

        /// <summary>
        /// Additional amount per unit to be applied to incoming weight over threshold
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AddPrice { get; set; }

        /// <summary>
        /// Tier price - total payment (in addition to base amount) added when customer is over the threshold
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TierPrice { get; set; }
    }
}
