/*
 * Request setting a customer's reward tier. Both members are required, with CustomerId starting as
 * Guid.Empty and RewardTier as 1 rather than 0.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    public class UpdateCustomerRewardTierRequest : RequestAndResponse.BaseRequest
    {
        public UpdateCustomerRewardTierRequest()
        {
            this.CustomerId = Guid.Empty;
            this.RewardTier = 1;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get;set; }

        [DataMember(IsRequired = true)]
        public int RewardTier { get; set; }
    }
}
