/*
 * Carries the request and response messages for listing dispatch agreements and for searching them
 * by text. The list and search requests share the same customer, address, priority and inactive
 * filters, and the search request adds SearchText. Both responses return the same
 * DispatchAgreementListInformation rows, so one display path can serve either call.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class GetDispatchAgreementListRequest : BaseRequest
    {
        public GetDispatchAgreementListRequest() : base()
        {
            // CustomerAddressId is nullable yet starts at Guid.Empty rather than null, so on a
            // default request HasValue is true and the filter holds the empty id; a caller that
            // wants no value there must assign null itself.
            this.CustomerId = Guid.Empty;
            this.CustomerAddressId = Guid.Empty;
            // PriorityTypes starts as an empty list rather than null, so code can add priorities
            // to it straight after construction.
            this.PriorityTypes = new List<int>();
            this.IncludeInactive = false;
        }
        [DataMember(IsRequired = true)]
        public List<int> PriorityTypes { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CustomerAddressId { get; set; }
    }

    public class GetDispatchAgreementListResponse : BaseResponse
    {
        public GetDispatchAgreementListResponse() : base()
        {
            this.DispatchAgreements = new List<DispatchAgreementListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<DispatchAgreementListInformation> DispatchAgreements { get; set; }
    }

    public class SearchDispatchAgreementRequest : BaseRequest
    {
        public SearchDispatchAgreementRequest() : base()
        {
            // These are the same defaults as in GetDispatchAgreementListRequest, including
            // CustomerAddressId set to Guid.Empty rather than null, plus an empty SearchText.
            this.SearchText = string.Empty;
            this.CustomerId = Guid.Empty;
            this.CustomerAddressId = Guid.Empty;
            this.PriorityTypes = new List<int>();
            this.IncludeInactive = false;
        }
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public List<int> PriorityTypes { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CustomerAddressId { get; set; }
    }

    public class SearchDispatchAgreementResponse : BaseResponse
    {
        public SearchDispatchAgreementResponse()
            : base()
        {
            this.DispatchAgreements = new List<DispatchAgreementListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<DispatchAgreementListInformation> DispatchAgreements { get; set; }
    }
}
