/*
 * Has no constructor, so Currency is null until the service assigns a CurrencyInformation.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Response returning yard's currency.
    /// </summary>
    public class GetYardCurrencyResponse : BaseResponse
    {
        [DataMember(IsRequired = true)]
        public CurrencyInformation Currency { get; set; }
    }
}
