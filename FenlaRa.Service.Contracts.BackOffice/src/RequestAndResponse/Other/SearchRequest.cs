/*
 * Paged search request that adds a set of search terms, a set of yard ids and an IsShowAll switch
 * to the paging fields of PaginatedRequest. The constructor turns IsShowAll on and starts both
 * collections as empty Lists, so an untouched request has no terms or yards rather than nulls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{
    public class SearchRequest : PaginatedRequest
    {
        #region Properties


        [DataMember(IsRequired = true)]
        public bool IsShowAll { get; set; }

        [DataMember(IsRequired = true)]
        public ICollection<string> SearchTerms { get; set; }

        [DataMember(IsRequired = true)]
        public ICollection<Guid> YardIdCollection { get; set; }

        #endregion

        #region Constructors
        public SearchRequest()
        {
            IsShowAll = true;
            SearchTerms = new List<string>();
            YardIdCollection = new List<Guid>();
        }
        #endregion
    }

}
