using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request for one customer's quotes; every flag starts false, so expired and disabled quotes
    /// are left out unless asked for.
    /// </summary>
    public class GetQuoteListByCustomerRequest : BaseRequest
    {
        public GetQuoteListByCustomerRequest()
            : base()
        { 
            CustomerId       = Guid.Empty;
            GetFullDataset   = false;
            IncludeExpiredQuotes = false;
            IncludeDisabled = false;
        }

        /// <summary>
        /// This will be the Id of the customer whose quotes we need
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// The GetFullDataset member of the class, when set to true, tells
        /// the method calling so the method will return ALL data for a particular
        /// Quote
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean GetFullDataset { get; set; }

        /// <summary>
        /// Set true to return quotes past their expiry as well.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IncludeExpiredQuotes { get; set; }

        /// <summary>
        /// Set true to return disabled quotes as well.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IncludeDisabled { get; set; }
    }
}
