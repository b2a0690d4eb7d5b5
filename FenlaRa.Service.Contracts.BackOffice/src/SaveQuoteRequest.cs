using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to save or update a quote; the quote starts as an empty object to be filled in.
    /// </summary>
    public class SaveQuoteRequest : BaseRequest
    {
        public SaveQuoteRequest()
            : base()
        {
            Quote = new QuoteInformation();
        }

        /// <summary>
        /// This member represents the entire Quote information either to be Saved or Updated
        /// </summary>
        [DataMember(IsRequired = true)]
        public QuoteInformation Quote { get; set; }
    }
}
