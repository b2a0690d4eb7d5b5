using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Reply carrying one quote; it starts as an empty quote object rather than null.
    /// </summary>
    public class GetQuoteResponse : BaseResponse
    {
        public GetQuoteResponse()
            : base()
        {
            Quote = new QuoteInformation();
        }

        /// <summary>
        /// This member will hold the complete details of the Quote that was
        /// requested
        /// </summary>
        [DataMember(IsRequired = true)]
        public QuoteInformation Quote { get; set; }
    }
}
