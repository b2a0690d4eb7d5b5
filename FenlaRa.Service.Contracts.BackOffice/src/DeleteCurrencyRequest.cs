/*
 * Request naming the currency to delete by its id; the id stays Guid.Empty until a caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteCurrencyRequest : BaseRequest
    {
        public DeleteCurrencyRequest()
        {
            CurrencyId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }
    }
}
