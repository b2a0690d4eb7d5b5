using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request for one quote's details; the id starts empty and must be set by the caller.
    /// </summary>
    public class GetQuoteRequest : BaseRequest
    {
        public GetQuoteRequest()
            : base()
        { 
            QuoteId = Guid.Empty;        
        }

        /// <summary>
        /// Id of the quote whose details we need.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid QuoteId { get; set; }
    }
}
