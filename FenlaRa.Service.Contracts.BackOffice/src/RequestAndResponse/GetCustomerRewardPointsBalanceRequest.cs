/*
 * Requests one customer's reward points balance by CustomerId.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCustomerRewardPointsBalanceRequest
        : BaseRequest
    {
        public GetCustomerRewardPointsBalanceRequest()
            : base()
        {
            // Stays Guid.Empty until the caller sets the customer.
            CustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
}
