/*
 * Carries search strings and yard ids for an inventory search.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetInventoryRequest : BaseRequest
    {
        public GetInventoryRequest()
        {
            SearchItems = new List<string>();
        }

        [DataMember(IsRequired = true)]
        public List<string> SearchItems { get; set; }

        /// <summary>
        /// YardIds is not created by the constructor, so it is null unless the caller sets it,
        /// while SearchItems starts as an empty list.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
    }
}
