/*
 * Names one yard by its Guid identifier, as one required member added to BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to return yard's currency
    /// </summary>
    public class GetYardCurrencyRequest : BaseRequest
    {
        public GetYardCurrencyRequest()
        {
            // Stays Guid.Empty until the caller sets it.
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
