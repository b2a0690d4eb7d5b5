/*
 * Response message returning a list of PriceHistoryListInformation, created empty by the
 * constructor so a result with no history is a zero-length list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPriceHistoryResponse : BaseResponse
    {
        public GetPriceHistoryResponse() :
            base()
        {
            PriceHistory = new List<PriceHistoryListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PriceHistoryListInformation> PriceHistory { get; set; }
    }
}
