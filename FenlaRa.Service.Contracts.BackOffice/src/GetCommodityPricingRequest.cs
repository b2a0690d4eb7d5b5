/*
 * Asks for the pricing of one commodity for a customer. Id and CustomerId both start as Guid.Empty
 * and carry that value if they are left unset.
 */
using System;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCommodityPricingRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid CustomerId
        {
            get;
            set;
        }

        [DataMember( IsRequired = true )]
        public Guid Id
        {
            get;
            set;
        }

        public GetCommodityPricingRequest()
        {
            this.Id = Guid.Empty;
            this.CustomerId = Guid.Empty;
        }
    }
}
