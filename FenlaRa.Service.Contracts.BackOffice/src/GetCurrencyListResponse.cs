/*
 * Response carrying the list of currencies as CurrencyInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCurrencyListResponse : BaseResponse
    {
        public GetCurrencyListResponse()
        {
            // Starts empty, so a response with no currencies carries an empty list rather than
            // null.
            CurrencyList = new List<CurrencyInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CurrencyInformation> CurrencyList { get; set; }
    }
}
