using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A small information class to provide all needed information about a commodity/reward
    /// </summary>
    [DataContract]
    public class CommodityRewardInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityRewardInformation()
        {
            // Unlike the pricing tier, a new reward row gets Guid.Empty as its Id. The creator has
            // to assign an Id before rows can be told apart.
            Id = Guid.Empty;
            CommodityId = Guid.Empty;
            Points = 0;
            UomId = Guid.Empty;
            // RewardLevel 0 with Points 0 is the neutral default. It grants nothing until the
            // values are filled in.
            RewardLevel = 0;
            RewardsUnitOfMeasure = string.Empty;
            IsReward = false;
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
        /// Amount of reward for this level
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Points { get; set; }

        /// <summary>
        /// Units of measure for the reward
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid UomId { get; set; }

        /// <summary>
        /// Reward level (can be 0, 1, 2, etc.)
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RewardLevel { get; set; }

        /// <summary>
        /// Description of the units of measure
        /// </summary>
        [DataMember(IsRequired = true)]
        public String RewardsUnitOfMeasure { get; set; }

        /// <summary>
        /// Is the item also a reward?
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsReward { get; set; }
    }
}
