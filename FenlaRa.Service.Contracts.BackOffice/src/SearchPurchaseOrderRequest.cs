/*
 * Paged purchase order search request that derives from PaginatedRequest. It adds free search
 * text, a customer id, a list of yard ids, and flags for finished orders, voided orders, full data
 * and show-all. Every member it adds is marked required for serialization. The constructor sets
 * each flag false, SearchText to an empty string, CustomerId to Guid.Empty and Yards to an empty
 * list.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchPurchaseOrderRequest : RequestAndResponse.Other.PaginatedRequest
    {
        public SearchPurchaseOrderRequest()
        {
            this.IsShowAll = false;
            this.SearchText = string.Empty;
            this.CustomerId = Guid.Empty;
            this.IncludeFinished = false;
            this.IncludeVoided = false;
            this.SearchText = string.Empty;
            Yards = new List<System.Guid>();
            this.FullData = false;
        }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public bool IncludeFinished { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public bool IncludeVoided { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string SearchText { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<System.Guid> Yards { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public System.Guid CustomerId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool FullData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool IsShowAll { get; set; }

    }
}
