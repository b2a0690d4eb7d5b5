using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains response for getting customer reward points balance
    /// </summary>
    public class GetCustomerRewardPointsBalanceResponse : BaseResponse
    {
        /// <summary>
        /// The balance starts at zero so a response that never gets a balance set still sends a
        /// valid required decimal.
        /// </summary>
        public GetCustomerRewardPointsBalanceResponse()
        {
            PointsBalance = 0;
        }

        /// <summary>
        /// The balance amount of TotalRewardPointsBalance
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal PointsBalance { get; set; }
    }
}
