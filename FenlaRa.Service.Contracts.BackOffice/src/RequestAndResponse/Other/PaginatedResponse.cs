/*
 * Paged reply bases: the non-generic class carries Page, TotalPages and PaginatedId, and the
 * generic subclass adds a Collection of items. A fresh reply reads page 1 of 0 total pages with an
 * empty PaginatedId until it is filled. Page here is an int while PaginatedRequest.Page is a
 * short, so copying a page number from a reply into a request needs a narrowing cast.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{
    public class PaginatedResponse : BaseResponse
    {
        #region Create
        public PaginatedResponse()
        {
            PaginatedId = Guid.Empty;
            Page = 1;
            TotalPages = 0;
        }
        #endregion

        #region Properties
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int Page { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int TotalPages { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid PaginatedId { get; set; }

        #endregion
    }

    public class PaginatedResponse<T> : PaginatedResponse
    {
        #region Create
        public PaginatedResponse()
        {
            Collection = new List<T>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Declared as ICollection but created as a List, so a new reply holds zero items rather
        /// than null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public ICollection<T> Collection { get; set; }
        #endregion
    }
}
