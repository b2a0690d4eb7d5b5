/*
 * Request selecting denominations by one required CurrencyId Guid, which the constructor
 * initializes to Guid.Empty, so an unset request carries the empty Guid.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetDenominationsRequest : BaseRequest
    {
        public GetDenominationsRequest()
        {
            CurrencyId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }
    }
}
