/*
 * Request for one currency by its id, which stays Guid.Empty until a caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCurrencyRequest : BaseRequest
    {
        public GetCurrencyRequest()
        {
            CurrencyId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }
    }
}
