/*
 * Returns a list of currency conversions along with its own Success flag and failure text. Success
 * starts false and FailureInformation starts empty, so a reply reads as failed until set.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCurrencyConversionsResponse : BaseResponse
    {
        public List<CurrencyConversionInformation> Conversions { get; set; }

        public string FailureInformation { get; set; }

        public bool Success { get; set; }

        public GetCurrencyConversionsResponse()
        {
            Conversions = new List<CurrencyConversionInformation>();
            Success = false;
            FailureInformation = string.Empty;
        }
    }
}
