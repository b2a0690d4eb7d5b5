/*
 * Request carrying one currency to save, as a CurrencyInformation.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCurrencyRequest : BaseRequest
    {
        public SaveCurrencyRequest()
            : base()
        {
            // Preset so Currency is not null on a new request.
            Currency = new CurrencyInformation();
        }

        [DataMember(IsRequired = true)]
        public CurrencyInformation Currency { get; set; }
    }
}
