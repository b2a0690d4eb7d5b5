/*
 * Returns a single decimal exchange gain or loss value, which stays 0 until the service assigns
 * one.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetExchangeGainOrLossResponse : BaseResponse
    {
        public GetExchangeGainOrLossResponse()
        {
            ExchangeGainOrLoss = 0;
        }

        [DataMember(IsRequired = true)]
        public decimal ExchangeGainOrLoss { get; set; }
    }
}
