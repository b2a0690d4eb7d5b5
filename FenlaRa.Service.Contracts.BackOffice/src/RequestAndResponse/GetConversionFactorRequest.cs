/*
 * Asks for a decimal value to be converted from one unit to another; a flag marks whether the
 * value is a price.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetConversionFactorRequest : BaseRequest
    {
        public GetConversionFactorRequest()
        {
            // The value defaults to zero and the unit names to empty strings, while
            // IsPriceConversion keeps its default of false.
            PreConversionValue = 0;
            FromUnit = "";
            ToUnit = "";
        }

        [DataMember(IsRequired = true)]
        public string FromUnit { get; set; }

        [DataMember(IsRequired = true)]
        public string ToUnit { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPriceConversion { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PreConversionValue { get; set; }
    }
}
