/*
 * Response carrying one currency together with a CanDelete flag, so a single call returns both the
 * record and whether it may be deleted.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCurrencyResponse : BaseResponse
    {
        public GetCurrencyResponse(): base()
        {
            Currency = new CurrencyInformation();
            CanDelete = false;
        }

        [DataMember(IsRequired = true)]
        public bool CanDelete { get; set; }

        [DataMember(IsRequired = true)]
        public CurrencyInformation Currency { get; set; }
    }
}
