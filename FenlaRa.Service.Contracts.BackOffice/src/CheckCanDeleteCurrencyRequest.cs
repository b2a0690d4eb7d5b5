/*
 * Request carrying the id of one currency, sent to ask whether that currency can be deleted; the
 * id stays Guid.Empty until set.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckCanDeleteCurrencyRequest : BaseRequest
    {
        public CheckCanDeleteCurrencyRequest()
        {
            CurrencyId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }
    }
}
