/*
 * Customer search request built on SearchRequest: free text, a filter, yard scoping by a single id
 * or a list, role flags, a group option and a related pay-to id. The constructor gives the text,
 * the single yard id, the yard list and the pay-to id starting values, so none of them is null on
 * a request built in code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchCustomersRequest : SearchRequest
    {
        public SearchCustomersRequest()
        {
            SearchText = string.Empty;
            YardId = Guid.Empty;
            YardIds = new List<Guid>();
            RelatedPayToId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }

        /// <summary>
        /// Not set in the constructor, so it keeps its type's default until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public CustomerSearchFilter SearchFilter { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }

        /// <summary>
        /// These bools are never set in the constructor and start false, so each one is off unless
        /// the caller turns it on.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool YardSellToOnly { get; set; }

        [DataMember(IsRequired = true)]
        public bool PayTo { get; set; }

        [DataMember(IsRequired = true)]
        public bool SellTo { get; set; }

        [DataMember(IsRequired = true)]
        public bool FreightCarrier { get; set; }

        [DataMember(IsRequired = true)]
        public bool Dispatch { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsByGroup { get; set; }

        /// <summary>
        /// Nullable and required: the element must be present, though it may be nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GroupId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid RelatedPayToId { get; set; }
    }
}
