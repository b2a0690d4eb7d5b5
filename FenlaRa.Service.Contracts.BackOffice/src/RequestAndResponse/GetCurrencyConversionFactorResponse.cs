/*
 * Returns one decimal conversion factor, which stays 0 until the service assigns it.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCurrencyConversionFactorResponse : BaseResponse
    {
        public GetCurrencyConversionFactorResponse()
        {
            ConversionFactor = 0;
        }

        [DataMember(IsRequired = true)]
        public decimal ConversionFactor { get; set; }
    }
}
