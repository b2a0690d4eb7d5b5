/*
 * Carries a cashier id plus the default and paid-in currency ids to ask for an exchange gain or
 * loss amount. These are the same three ids the payable line item conversion request sends, all
 * starting as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetExchangeGainOrLossRequest : BaseRequest
    {
        public GetExchangeGainOrLossRequest()
        {
            CashierId = Guid.Empty;
            DefaultCurrencyId = Guid.Empty;
            PaidInCurrencyId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CashierId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DefaultCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PaidInCurrencyId { get; set; }
    }
}
