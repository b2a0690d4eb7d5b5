/*
 * Base for paged requests, holding a page number, a page size and a paging id. The constructor
 * asks for page 1 with Take 50 and an empty PaginatedId; both numbers are short, so neither can
 * exceed 32767.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{
    public class PaginatedRequest : BaseRequest
    {
        #region Data
        public PaginatedRequest()
        {
            PaginatedId = Guid.Empty;
            Page = 1;
            Take = 50;
        }
        #endregion

        #region Properties
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public short Page { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public short Take { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid PaginatedId { get; set; }

        #endregion
    }
}
