/*
 * Returns the result of a unit conversion request as a decimal, which stays zero until a handler
 * sets it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetConversionFactorResponse : BaseResponse
    {
        public GetConversionFactorResponse()
        {
            ConvertedValue = 0;
        }


        [DataMember(IsRequired = true)]
        public decimal ConvertedValue { get; set; }

    }
}
