/*
 * Asks for the factor that converts one currency to another at a given yard. All three ids are
 * flagged IsRequired and start as Guid.Empty, so each one must be set by the caller.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCurrencyConversionFactorRequest : BaseRequest
    {
        public GetCurrencyConversionFactorRequest()
        {
            FromCurrencyId = Guid.Empty;
            ToCurrencyId = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid FromCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ToCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
