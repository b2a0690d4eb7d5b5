/*
 * Asks for conversions of one currency id. Unlike its neighbours, its property carries no
 * DataMember attribute.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCurrencyConversionsRequest : BaseRequest
    {
        public Guid CurrencyId { get; set; }

        public GetCurrencyConversionsRequest()
        {
            CurrencyId = Guid.Empty;
        }
    }
}
