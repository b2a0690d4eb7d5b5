using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Reply holding the summary quote list and, when the full dataset was asked for, the full
    /// quotes.
    /// </summary>
    public class GetQuoteListByCustomerResponse : BaseResponse
    {
        public GetQuoteListByCustomerResponse()
            : base()
        {
            QuoteList = new List<QuoteListInformation>();
            // Stays null unless GetFullDataset was set, so a null here means full quotes were not
            // requested.
            FullQuoteList = null;
        }

        /// <summary>
        /// This member will hold the list of Quotes returned in
        /// response to a GetQuoteListByCustomerRequset
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<QuoteListInformation> QuoteList { get; set; }

        /// <summary>
        /// This member will hold the FULL list of Quote objects when a request is satisfied. A request for all
        /// quotes by customer sets a "GetFullDataset" flag.  When this flag is set to true, the FullQuoteList this 
        /// member will hold is a list of FULL quotes from a getAll call
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<QuoteInformation> FullQuoteList { get; set; }
    }
}
